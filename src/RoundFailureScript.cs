/*
 * Plays the round-failure sequence. It aborts the remaining bubble candidates and clears the
 * failure sockets one after another in OrderedSockets order. It then fades out, sends the
 * characters off, shows the "roundFailure" scene and fades in. Deactivation clears the round flags
 * and reports completion after a fade to black.
 */
using System;
using UnityEngine;
using System.Collections;


public class RoundFailureScript : MatchingApplicationStateHandler
{  
    protected override void OnActivate()
    {
        base.OnActivate();
        StartCoroutine(RenderActivate());
    }
    
    protected override void OnDeactivate()
    {
        SetParameter("RoundFailureComplete", false);
        SetParameter("ChallengeAborted", false);
        SetParameter("RoundComplete", false);
        base.OnDeactivate();
        StartCoroutine(RenderDeactivate());
    }

    private IEnumerator RenderActivate()
    {
        BubbleCandidate[] remaining = FindObjectsOfType(typeof(BubbleCandidate)) as BubbleCandidate[];
        foreach (BubbleCandidate candidate in remaining)
        {
            candidate.Abort();
        }
        FailureSocket[] sockets = FindObjectsOfType(typeof(FailureSocket)) as FailureSocket[];
        Array.Sort(sockets, new OrderedSockets());
        Emcee.GetInstance().ActSad();
        Sidekick.GetInstance().ActSad();
        foreach (FailureSocket s in sockets)
        {
            // Each socket's clean-up duration is waited on before the next one starts, so the
            // sockets clear in sequence.
            yield return new WaitForSeconds(s.CleanUp());
        }

        yield return new WaitForSeconds(1.0f);

        yield return new WaitForSeconds(FadeToBlack(0.5f));
        Emcee.GetInstance().ExitStage();
        // Only the sidekick's exit is waited on, while the emcee leaves alongside it.
        yield return new WaitForSeconds(Sidekick.GetInstance().ExitStage());
        SceneManager.GetInstance().ActivateScene("roundFailure");
        yield return new WaitForSeconds(FadeFromBlack(0.5f));
    }
    
    private IEnumerator RenderDeactivate()
    {
        yield return new WaitForSeconds(FadeToBlack(0.5f));
        SetDeactivationComplete();
    }
}
