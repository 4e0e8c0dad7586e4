/*
 * Round-success state with an animated coin tally. Activation clears the failure sockets and plays
 * the emcee's lines, then shows a results panel. The panel counts one coin per correct answer and
 * bonus coins per star, saves the star count to QuestManager and gives the whole total to the
 * Store at the end. Deactivation sets abortReward and polls until rewarding is false, then fades
 * out and destroys the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class RoundSuccessScript : MatchingApplicationStateHandler
{
    public GameObject roundSuccessPrefab;

    public GameObject starPrefab;

    public GameObject rewardPrefab;

    /// <summary>
    /// True while RenderRewardScene runs; deactivation waits on it so the coins are granted before
    /// the panel is destroyed.
    /// </summary>
    public bool rewarding = false;

    /// <summary>
    /// When set, the remaining coins and stars are still counted and granted, but without coin
    /// effects or delays.
    /// </summary>
    public bool abortReward = false;

    public AudioClip backgroundMusic;

    private GameObject roundSuccessObject;

    protected override void OnActivate()
    {
        base.OnActivate();
        StartCoroutine(RenderRewardScene());
    }
    
    protected override void OnDeactivate()
    {
        SetParameter("RoundSuccessComplete", false);
        SetParameter("SelectRound", false);
        base.OnDeactivate();

        StartCoroutine(RenderDeactivateRewardScene());
    }

    private IEnumerator RenderSimpleScene()
    {
        FailureSocket[] sockets = FindObjectsOfType(typeof(FailureSocket)) as FailureSocket[];
        Array.Sort(sockets, new OrderedSockets());
        foreach (FailureSocket s in sockets)
        {
            yield return new WaitForSeconds(s.CleanUp());
        }
        yield return new WaitForSeconds(Emcee.GetInstance().RoundSuccess(GetMatchingGameController().GetLastRound()));
        yield return new WaitForSeconds(FadeToBlack(0.5f));
        SetParameter("RoundSuccessComplete", true);
    }

    private IEnumerator RenderRewardScene()
    {
        abortReward = false;
        rewarding = true;
        Audio.GetInstance().PlayBackgroundMusic(backgroundMusic, false);
        FailureSocket[] sockets = FindObjectsOfType(typeof(FailureSocket)) as FailureSocket[];
        Array.Sort(sockets, new OrderedSockets());
        // deactivate sockets and watch animation length
        float waitTime = 0.0f;
        // CleanUp runs on every socket without waiting in between; only the last socket's duration
        // is kept, so the wait covers that one alone.
        foreach (FailureSocket s in sockets)
        {
            waitTime = s.CleanUp();
        }
        if (waitTime > 0.0f)
        {
            yield return new WaitForSeconds(waitTime);
        }
        yield return new WaitForSeconds(Emcee.GetInstance().RoundSuccess(GetMatchingGameController().GetLastRound()));

        Sidekick.GetInstance().ExitStage();
        yield return new WaitForSeconds(Emcee.GetInstance().ExitStage());

        roundSuccessObject = (GameObject)Instantiate(roundSuccessPrefab);
        roundSuccessObject.transform.parent = this.transform;
        roundSuccessObject.transform.localPosition = Vector3.zero;

        // Animate the addition of coins to the pile
        GameObject coinSocket = roundSuccessObject.transform.Find("round_complete_ui/Total Coins/coin_graphic").gameObject;
        GameObject totalText = roundSuccessObject.transform.Find("round_complete_ui/Total Coins/totalBooty").gameObject;
        TextMesh mesh = totalText.GetComponent<TextMesh>();

        // The display counts up from the current balance, but the balance itself changes only at
        // GiveSillyCoins at the end.
        int totalCoins = Store.Instance.GetSillyCoins();
        RoundStatistics stats = GetMatchingGameController().GetLastRoundStatistics();
        int numNewCoins = stats.GetTotalCorrectAnswers();

        // One coin per correct answer, spaced 0.15 seconds apart unless the reward is aborted.
        for (int i = 0; i < numNewCoins; i++)
        {
            totalCoins++;
            mesh.text = ""+totalCoins;
            if(!abortReward)
            {
                GameObject reward = (GameObject)Instantiate(rewardPrefab);
                reward.transform.parent = coinSocket.transform;
                reward.transform.position = coinSocket.transform.position;
                reward.GetComponent<CoinScript>().KaChingThenDie();
                yield return new WaitForSeconds(0.15f);
            }
        }
            
        int numStars = GetMatchingGameController().GetLastRound().GetNumStars(stats.GetTotalIncorrectAnswers());

        QuestManager.UpdateRoundStars(stats.GetQuestName(), stats.GetRoundNumber(), numStars);

        int bonusCoins = 5;
        int numBonus = 0;

        // Star i is placed in socket_star0i and earns 5 times i bonus coins; three stars give 5 +
        // 10 + 15 = 30.
        for (int i = 1; i <= numStars; i++)
        {
            GameObject socket = roundSuccessObject.transform.Find("round_complete_ui/socket_star0" + i).gameObject;

            GameObject star = (GameObject)Instantiate(starPrefab, socket.transform.position, socket.transform.rotation);
            star.transform.parent = socket.transform;

            if(!abortReward)
                yield return new WaitForSeconds(0.2f);

            int starBonus = bonusCoins * i;
            numBonus += starBonus;

            for (int j = 0; j < starBonus; j++)
            {
                totalCoins++;
                mesh.text = "" + totalCoins;

                if(!abortReward)
                {
                    GameObject reward = (GameObject)Instantiate(rewardPrefab);
                    reward.transform.parent = coinSocket.transform;
                    reward.transform.position = coinSocket.transform.position;
                    reward.GetComponent<CoinScript>().KaChingThenDie();
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }

        // All coins are granted in one call; for example, 8 correct answers with 2 stars give 8 +
        // 5 + 10 = 23.
        Store.Instance.GiveSillyCoins(numBonus + numNewCoins);
        rewarding = false;
    }

    private IEnumerator RenderDeactivateRewardScene()
    {
        abortReward = true;
        // Polls every 0.1 seconds; abortReward has already removed the coroutine's delays, so it
        // ends quickly.
        while (rewarding) 
        {
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(FadeToBlack(0.5f));
        Destroy(roundSuccessObject);
        SetDeactivationComplete();
    }
}
