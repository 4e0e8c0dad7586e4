using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the selected quest's rounds: a round's challenges one after another, the candidates that
/// float past, the answers to them, and what a won round unlocks. The view hears of each step.
/// </summary>
public class MatchingGameController : GameController
{
    /// <summary>
    /// Seconds from one challenge's end to the next one's introduction.
    /// </summary>
    private float challengeGap = 2f;

    private MatchingGameView view;
    private QuestConfig quest;
    private string questName;
    private int selectedRound;
    private RoundConfig round;
    private int roundNumber;
    private RoundConfig lastRound;
    private int lastRoundNumber;
    private RoundStatistics statistics;
    private RoundStatistics lastStatistics;
    private List<ChallengeConfig> priorChallenges = new List<ChallengeConfig>();
    private ChallengeConfig[] challenges;
    private CandidateSelector[] selectors;
    private int challengeIndex;
    private int successes;
    private int mistakes;
    private int missedAnswers;
    private int score;
    private bool roundRunning;
    private bool challengeRunning;

    protected override GameView GetGameView()
    {
        return GetView();
    }

    private MatchingGameView GetView()
    {
        if (view == null)
            view = (MatchingGameView)FindObjectOfType(typeof(MatchingGameView));
        return view;
    }

    public void SetCurrentQuest(string name)
    {
        questName = name;
        quest = QuestManager.GetQuestConfig(name);
        selectedRound = 0;
    }

    public QuestConfig GetCurrentQuest() { return quest; }
    public string GetCurrentQuestName() { return questName; }
    public int GetTotalNumberOfRounds() { return quest.rounds.Length; }
    public void SelectRound(int roundNumber) { selectedRound = roundNumber; }
    public RoundConfig GetCurrentRound() { return quest.rounds[selectedRound]; }
    public RoundConfig GetLastRound() { return lastRound; }
    public int GetLastRoundNumber() { return lastRoundNumber; }
    public RoundStatistics GetLastRoundStatistics() { return lastStatistics; }
    public ChallengeConfig GetCurrentChallenge() { return challenges[challengeIndex]; }

    /// <summary>
    /// Starts the selected round: its challenges (random ones avoid the last play's), a selector for
    /// each, then the first challenge.
    /// </summary>
    public override void Begin()
    {
        StopAllCoroutines();
        round = GetCurrentRound();
        roundNumber = selectedRound;
        challenges = round.GetChallenges(priorChallenges);
        // Random picks are copies, so the round's own configs with the picked names are kept.
        priorChallenges = new List<ChallengeConfig>(Array.FindAll(round.challenges,
            c => Array.Exists(challenges, picked => picked.challengeName == c.challengeName)));

        List<Candidate> candidates = CandidateManager.Instance.GetCandidates();
        selectors = new CandidateSelector[challenges.Length];
        for (int i = 0; i < challenges.Length; i++)
        {
            ChallengeConfig c = challenges[i];
            // The challenge's tag is its name; unset (negative) challenge values take the round's.
            selectors[i] = new CandidateSelector(c.challengeName, candidates,
                Setting(c.correctCandidatePercentage, round.correctCandidatePercentage),
                Setting(c.maxCorrectStreak, round.maxCorrectStreak), Setting(c.maxIncorrectStreak, round.maxIncorrectStreak));
        }

        statistics = new RoundStatistics(questName, roundNumber);
        mistakes = 0;
        score = 0;
        roundRunning = true;
        challengeRunning = false;
        GetView().OnRoundBegin(round, quest.rounds.Length - roundNumber - 1);
        GetView().SetScore(score, 1);
        StartCoroutine(BeginChallenge(0, 0f));
    }

    private static int Setting(int challengeValue, int roundValue)
    {
        return challengeValue >= 0 ? challengeValue : roundValue;
    }

    /// <summary>
    /// The emcee introduces the challenge; candidates come once the introduction has finished.
    /// </summary>
    private IEnumerator BeginChallenge(int index, float delay)
    {
        yield return new WaitForSeconds(delay);
        challengeIndex = index;
        successes = 0;
        missedAnswers = 0;
        ChallengeConfig c = challenges[index];
        yield return new WaitForSeconds(Emcee.GetInstance().IntroduceChallengeByName(c.challengeName, c.challengeValue,
            new AudioClip[] {round.auditoryCluePrefix, c.auditoryClue}));
        // Nothing starts once the round has ended or the view is leaving (an abort).
        if (!roundRunning || !GetView().IsActive() || GetView().IsDeactivating())
            yield break;
        challengeRunning = true;
        GetView().OnChallengeBegin(c, challenges.Length - index - 1);
    }

    /// <summary>
    /// A new instance of the next candidate, or of the view's award prefab (a coin) when the
    /// selector says it is bonus time.
    /// </summary>
    public Candidate GetNextCandidate()
    {
        CandidateSelector selector = selectors[challengeIndex];
        if (selector.IsBonusTime())
        {
            Candidate coin = ((GameObject)Instantiate(GetView().GetAwardPrefab())).GetComponent<Candidate>();
            coin.bonus = true;
            return coin;
        }
        Candidate next = ((GameObject)Instantiate(selector.Next().gameObject)).GetComponent<Candidate>();
        next.challenge = challengeIndex;
        return next;
    }

    /// <summary>
    /// Right answers get a hint once hintAfter of them in a row have floated away unanswered.
    /// </summary>
    public bool ShouldShowHint(Candidate candidate)
    {
        int hintAfter = Setting(GetCurrentChallenge().hintAfter, round.hintAfter);
        return !candidate.bonus && hintAfter >= 0 && missedAnswers >= hintAfter && IsRight(candidate);
    }

    private bool IsRight(Candidate candidate)
    {
        string[] tags = candidate.GetComponent<CandidateMetadata>().tags;
        return tags != null && Array.IndexOf(tags, challenges[candidate.challenge].challengeName) >= 0;
    }

    /// <summary>
    /// A coin pays one coin. A right answer counts toward the challenge's numSuccesses and scores;
    /// a wrong one counts toward the round's numMistakes, and reaching them fails the round.
    /// </summary>
    public void OnSelected(Candidate candidate)
    {
        if (candidate.bonus)
        {
            Store.Instance.GiveSillyCoins(1);
            GetView().OnBonusCandidate(candidate);
            return;
        }
        if (!challengeRunning || candidate.challenge != challengeIndex)
            return;

        bool right = IsRight(candidate);
        statistics.AddAnswer(right);
        if (right)
        {
            missedAnswers = 0;
            if (quest.scoringEnabled)
                GetView().SetScore(++score, 1);
            GetView().OnSuccessfulCandidate(++successes, candidate);
            if (successes >= GetCurrentChallenge().numSuccesses)
                ChallengeComplete(true);
        }
        else
        {
            GetView().OnFailedCandidate(++mistakes, candidate);
            GetView().SetFailureCount(mistakes);
            if (mistakes >= round.numMistakes)
                ChallengeComplete(false);
        }
    }

    public void OnNotSelected(Candidate candidate)
    {
        if (!candidate.bonus && challengeRunning && candidate.challenge == challengeIndex && IsRight(candidate))
            missedAnswers++;
    }

    /// <summary>
    /// Fails the round at once (Tappy's character hit something deadly).
    /// </summary>
    public void ChallengeFailed()
    {
        if (roundRunning)
            ChallengeComplete(false);
    }

    /// <summary>
    /// The view hears ChallengeComplete, then RoundComplete, then QuestComplete, all in this frame.
    /// </summary>
    private void ChallengeComplete(bool success)
    {
        challengeRunning = false;
        int challengesRemaining = challenges.Length - challengeIndex - 1;
        GetView().OnChallengeComplete(success, challengesRemaining);
        if (success && challengesRemaining > 0)
        {
            StartCoroutine(BeginChallenge(challengeIndex + 1, challengeGap));
            return;
        }

        roundRunning = false;
        lastRound = round;
        lastRoundNumber = roundNumber;
        lastStatistics = statistics;
        int roundsRemaining = quest.rounds.Length - roundNumber - 1;
        // A won round unlocks and selects the next one (so Continue plays it); the last one unlocks
        // the quests that follow.
        if (success && roundsRemaining > 0)
        {
            QuestManager.UnlockNextRound(questName, roundNumber);
            selectedRound = roundNumber + 1;
        }
        else if (success)
        {
            QuestManager.UnlockNextQuest(quest);
        }
        GetView().OnRoundComplete(success, roundsRemaining);
        if (success && roundsRemaining == 0)
            GetView().OnQuestComplete(QuestManager.GetNumQuestsRemaining(questName));
    }
}
