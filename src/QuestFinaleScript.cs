/*
 * Plays the current quest's finale scene when one is named: fade in, hold for ten seconds, send
 * both characters off, fade out. It then sets "QuestFinaleComplete", or sets it at once when no
 * name is given. Deactivation clears the flag and reports completion immediately.
 */
using System.Collections;
using UnityEngine;

public class QuestFinaleScript : MatchingApplicationStateHandler
{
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
        SetParameter("QuestFinaleComplete", false);
        SetDeactivationComplete();
        base.OnDeactivate();
    }

    IEnumerator RenderScene()
    {
        string finalePrefabName = GetMatchingGameController().GetCurrentQuest().finalePrefabName;
        if (!string.IsNullOrEmpty(finalePrefabName))
        {
            SceneManager.GetInstance().ActivateScene(finalePrefabName);
            yield return new WaitForSeconds(FadeFromBlack(0.5f));
            yield return new WaitForSeconds(10.0f);
            Sidekick.GetInstance().ExitStage();
            // Only the emcee's exit duration is waited on, while the sidekick leaves alongside it.
            yield return new WaitForSeconds(Emcee.GetInstance().ExitStage());
            yield return new WaitForSeconds(FadeToBlack(0.5f));
        }
        SetParameter("QuestFinaleComplete", true);
    }
}
