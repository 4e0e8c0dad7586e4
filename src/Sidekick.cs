using UnityEngine;

/// <summary>
/// The host's helper: names each answer the player picks and shows off the treasure awarded at a
/// quest's end. Each method returns the seconds it takes.
/// </summary>
public class Sidekick : Character {
    private static Sidekick instance;

    public static Sidekick GetInstance() {
        if(instance == null) {
            instance = (Sidekick)FindObjectOfType(typeof(Sidekick));
        }
        return instance;
    }

    /// <summary>
    /// Plays the picked candidate's asset (its spoken name).
    /// </summary>
    public float AnnounceSelection(CharacterAsset asset) {
        return Play(asset, mouthObject);
    }

    /// <summary>
    /// Cheers, then names the award.
    /// </summary>
    public float ReceiveAward(CandidateMetadata award) {
        return PlayChain(new CharacterAsset[] {cheerAsset, award.asset}, mouthObject);
    }
}
