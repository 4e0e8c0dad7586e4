using UnityEngine;

/// <summary>
/// The state handler that shows a matching game. The MatchingGameController tells it of each round,
/// challenge and answer through these callbacks.
/// </summary>
public abstract class MatchingGameView : MatchingApplicationStateHandler, GameView
{
	public abstract void OnPause();
	public abstract void OnResume();
	public abstract void OnRoundBegin(RoundConfig round, int roundsRemaining);
	public abstract void OnChallengeBegin(ChallengeConfig challenge, int challengesRemaining);
	/// <summary>
	/// numSuccessful counts from 1 within the challenge.
	/// </summary>
	public abstract void OnSuccessfulCandidate(int numSuccessful, Candidate candidate);
	/// <summary>
	/// numFailures counts from 1 within the round.
	/// </summary>
	public abstract void OnFailedCandidate(int numFailures, Candidate candidate);
	public abstract void OnBonusCandidate(Candidate candidate);
	public abstract void SetFailureCount(int numFailures);
	public abstract void SetScore(int score, int multiplier);
	public abstract void OnChallengeComplete(bool success, int challengesRemaining);
	public abstract void OnRoundComplete(bool success, int roundsRemaining);
	public abstract void OnQuestComplete(int questsRemaining);
	/// <summary>
	/// The prefab of the bonus coin; it needs a Candidate and a CandidateMetadata.
	/// </summary>
	public abstract GameObject GetAwardPrefab();
}
