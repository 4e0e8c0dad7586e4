using System.Collections;
using UnityEngine;

/**
 * Subclass of MonoBehaviour to handle common tasks
 */
public class PelnozoMonoBehaviour : MonoBehaviour {
    /// <summary>
    /// Shared by all subclasses; Unity's null check on a destroyed controller makes the next call
    /// look it up again.
    /// </summary>
    private static GameController gameController;

    protected virtual void Start()
    {

    }

    /**
     * This method will ensure that the Update method is not called while the game is paused.
     * You should override PausibleUpdate if you want game pause logic.
     */
    protected virtual void Update()
    {
        // PausibleUpdate is also skipped when no controller is found.
        if (GetGameController() != null && !GetGameController().IsPaused())
        {
            PausibleUpdate();
        }
    }

    protected virtual void PausibleUpdate()
    {

    }

    /**
     * Time of how long current level has been running
     */
    protected float GetTimeSinceLevelLoad()
    {
        return GetGameController().GetTimeSinceLevelLoad();
    }

    /**
     * Whether game is paused or not
     */
    protected bool IsPaused()
    {
        return GetGameController().IsPaused();
    }

    /**
     * Pause game
     */
    protected void SetPaused(bool paused)
    {
        GetGameController().SetPaused(paused);
    }

    protected GameController GetGameController()
    {
        if (gameController == null)
        {
            // Only a MatchingGameController is found here; another GameController subclass would
            // not be.
            gameController = (GameController)FindObjectOfType(typeof(MatchingGameController));
        }

        return gameController;
    }

    protected void StopAnimations(GameObject targetObject)
    {
        targetObject.GetComponent<Animation>().Stop();
    }

    /**
     * Perform asset on splash object.
     * 
     * Assumption: splash object was instantiated from a clip
     * 
     * returns: duration of longest portion of the asset
     */ 
    protected float PlayThenDestroy(CharacterAsset asset, GameObject targetObject)
    {
        
        // The target is destroyed after the longest portion, measured from now.
        float length = Play(asset, targetObject);
        StartCoroutine(WaitThenMurder(length, targetObject));
        return length;
    }

    IEnumerator WaitThenMurder(float duration, GameObject target)
    {
        yield return new WaitForSeconds(duration);
        Destroy(target);
    }
        
    protected float Play(CharacterAsset asset)
    {
        return Play(asset, gameObject);
    }

    protected float Play(CharacterAsset asset, GameObject targetObject)
    {
        return PlayChain(new CharacterAsset[] {asset}, targetObject);
    }

    protected float PlayChain(CharacterAsset[] assets, GameObject targetObject) 
    {
        // An Animation component is added when missing so clips can be registered.
        Animation animation = targetObject.GetComponent<Animation>();

        if (animation == null)
        {
            animation = targetObject.AddComponent<Animation>();
        }

        
        float audioDuration = 0;
        float animationDuration = 0;

        // set up animations while I'm here
        foreach (CharacterAsset asset in assets)
        {
            if (asset == null) continue;
            if (asset.animation != null)
            {
                // Clips are registered by name once; a later asset with a same-named clip reuses
                // the first.
                if (animation.GetClip(asset.animation.name) == null)
                {
                    animation.AddClip(asset.animation, asset.animation.name);
                }
                animationDuration += asset.animation.length;
            }
            if (asset.audio != null)
            {
                audioDuration += asset.audio.length;
            }
            // The next asset starts once this one's longer part ends.
            audioDuration = animationDuration = Mathf.Max(audioDuration, animationDuration);
        }

        // start one after another
        StartCoroutine(InternalPlayChain(assets, targetObject));
        // Returns the sum of each asset's longer part; e.g. a clip of 2 then a sound of 2.5 gives
        // 4.5.
        return Mathf.Max(audioDuration, animationDuration);
    }

    IEnumerator InternalPlayChain(CharacterAsset[] assets, GameObject targetObject) 
    {
        Animation animation = targetObject.GetComponent<Animation>();

        foreach (CharacterAsset asset in assets)
        {
            float length = 0f;
            if (asset == null)
                continue;
            if (asset.animation != null)
            {
                // Cross-fades to this clip at full weight over .2 seconds.
                animation.Blend(asset.animation.name, 1, .2f);
                length = asset.animation.length;
            }
            if (asset.audio != null)
            {
                if (asset.vocal)
                {
                    Audio.GetInstance().PlayVocal(asset.audio);
                } else {
                    Audio.GetInstance().PlayEffect(asset.audio);
                }
                length = Mathf.Max(length, asset.audio.length);
            }
            // Each asset waits for its longer part before the next one starts.
            yield return new WaitForSeconds(length);       
        }
    }
}
