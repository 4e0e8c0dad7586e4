using UnityEngine;

/// <summary>
/// The show's host: introduces each round and challenge, writing what to look for in its rig's
/// speech bubble, and cheers when a round is won. Each method returns the seconds it takes.
/// </summary>
public class Emcee : Character {
    private static Emcee instance;

    public EmceeRig rig;

    public static Emcee GetInstance() {
        if(instance == null) {
            instance = (Emcee)FindObjectOfType(typeof(Emcee));
        }
        return instance;
    }

    /// <summary>
    /// Shows the round's name and plays the asset named after the round, if there is one.
    /// </summary>
    public float IntroduceRound(RoundConfig round) {
        Say(round.roundName);
        return Play(GetAsset(round.roundName ?? ""), mouthObject);
    }

    /// <summary>
    /// Shows text (the name when it is empty), plays the asset named after the challenge and the
    /// clues one after another, and returns the longer of the two. A null name clears and hides the
    /// speech bubble.
    /// </summary>
    public float IntroduceChallengeByName(string challengeName, string text = null, AudioClip[] clues = null) {
        if(challengeName == null) {
            Say(null);
            return 0;
        }
        Say(string.IsNullOrEmpty(text) ? challengeName : text);
        float duration = Play(GetAsset(challengeName), mouthObject);
        clues = System.Array.FindAll(clues ?? new AudioClip[0], clip => clip != null);
        if(clues.Length > 0) {
            duration = Mathf.Max(duration, Audio.GetInstance().PlayChainedVocals(clues));
        }
        return duration;
    }

    public float RoundSuccess(RoundConfig round) {
        Say(null);
        return ActCheerful();
    }

    private void Say(string text) {
        rig.SetSpeechBubbleText(text ?? "");
        // The rig keeps showing and hiding to itself; messages reach its private methods.
        rig.SendMessage(text == null ? "HideSpeechBubble" : "ShowSpeechBubble");
    }
}
