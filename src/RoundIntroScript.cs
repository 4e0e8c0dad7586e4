/*
 * Introduces the current round. It plays looping music, shows the round's scene, brings the
 * characters on and has the emcee introduce the round, then sets "RoundIntroduced". Deactivation
 * clears that flag and "RoundComplete" and finishes at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoundIntroScript : MatchingApplicationStateHandler
{
    public AudioClip backgroundMusic;

    protected override void OnActivate()
    {
        base.OnActivate();
        StartCoroutine(RenderActivate());
    }

    protected override void OnDeactivate()
    {
        base.OnDeactivate();
        SetParameter("RoundIntroduced", false);
        SetParameter("RoundComplete", false);
        SetDeactivationComplete();
    }

    private IEnumerator RenderActivate() 
    {
        Audio.GetInstance().PlayBackgroundMusic(backgroundMusic, true);
        SceneManager.GetInstance().ActivateScene(GetMatchingGameController().GetCurrentRound().sceneName);
        // The fade-in and the sidekick's entrance are not waited on. Trimming 0.2 seconds from the
        // emcee's entrance lets the introduction begin just before the entrance ends.
        FadeFromBlack(0.5f);
        Sidekick.GetInstance().EnterStage();
        yield return new WaitForSeconds(Emcee.GetInstance().EnterStage() - 0.2f);
        yield return new WaitForSeconds(Emcee.GetInstance().IntroduceRound(GetMatchingGameController().GetCurrentRound()));
        SetParameter("RoundIntroduced", true); // then let ApplicationController know
    }
}
