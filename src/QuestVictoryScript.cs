/*
 * Shows the current quest's victory scene and hands out a treasure. With no victory prefab name,
 * it sets "QuestVictoryComplete" and logs an analytics event straight away. Otherwise it waits for
 * the characters to leave and fades in. It then brings the characters and chest on, awards a
 * treasure object from TreasureRoom and has the sidekick receive it. Deactivation clears the flag
 * and fades out once every exit animation has finished.
 */
using UnityEngine;
using System.Collections;

public class QuestVictoryScript : MatchingApplicationStateHandler
{
    public AudioClip backgroundMusic;

    protected override void Start()
    {
        base.Start();
    }

    protected override void OnActivate()
    {
        base.OnActivate();
        StartCoroutine(RenderScene());
    }

    protected override void OnDeactivate()
    {
        SetParameter("QuestVictoryComplete", false);

        base.OnDeactivate();
        StartCoroutine(RenderDeactivate());
    }

    private IEnumerator RenderScene()
    {
        // Transition to the appropriate reward scene
        string victoryPrefabName = GetMatchingGameController().GetCurrentQuest().victoryPrefabName;
        if(string.IsNullOrEmpty(victoryPrefabName))
        {
            SetParameter("QuestVictoryComplete", true);
            GA.API.Design.NewEvent("Quest Complete", 1.0f);
        }
        else
        {
            SceneManager.GetInstance().ActivateScene(victoryPrefabName);
            // Both exits run at once, so the wait is the longer of their two durations.
            yield return new WaitForSeconds(Mathf.Max(Sidekick.GetInstance().ExitStage(), Emcee.GetInstance().ExitStage()));
            yield return new WaitForSeconds(FadeFromBlack(0.5f));
            Audio.GetInstance().PlayBackgroundMusic(backgroundMusic, true);
            
            // The three entrances start together, and the wait covers the slowest one.
            float waitTime = Mathf.Max(Emcee.GetInstance().EnterStage(), Sidekick.GetInstance().EnterStage(), TreasureChest.Instance.Enter());
            
            yield return new WaitForSeconds(waitTime);

            GameObject treasure = TreasureRoom.GrantAwardObject();
            waitTime = TreasureChest.Instance.AwardTreasure(treasure);
			
            yield return new WaitForSeconds(waitTime);

            waitTime = Sidekick.GetInstance().ReceiveAward(treasure.GetComponent<Treasure>().prefab.GetComponent<CandidateMetadata>());

            yield return new WaitForSeconds(waitTime);

            float timeout = GetMatchingGameController().GetCurrentQuest().victorySceneTimeout;

            // A timeout of -1 or less never sets "QuestVictoryComplete" from here, so the scene
            // stays up until the flag is set elsewhere.
            if(timeout > -1.0f)
            {
                yield return new WaitForSeconds(timeout);

                SetParameter("QuestVictoryComplete", true);
            }
        }
    }

    private IEnumerator RenderDeactivate()
    {
        // All four exit animations start together, and the wait is the longest of their returned
        // durations.
        yield return new WaitForSeconds(Mathf.Max(Sidekick.GetInstance().ExitStage(), Emcee.GetInstance().ExitStage(), TreasureChest.Instance.Exit(), CameraScript.Instance.EndScene()));
        yield return new WaitForSeconds(FadeToBlack(0.5f));
        SetDeactivationComplete();
    }
}
