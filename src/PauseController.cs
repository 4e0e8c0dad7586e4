using UnityEngine;

/**
 * Subclass of MonoBehaviour to handle common tasks
 */
public class PauseController : MonoBehaviour
{
    /// <summary>
    /// Same pause-time bookkeeping as GameController, without view callbacks; SetPaused always
    /// assigns, even when unchanged.
    /// </summary>
    private float timePaused = 0;
    private bool paused;

    /**
     * Base implementation will add pause time.
     */
    void Update()
    {
        if (paused)
        {
            timePaused += Time.deltaTime;
        }
    }

    /**
     * Used as a replacement for timeSinceLevelLoad that excludes pause time.
     */
    public float GetTimeSinceLevelLoad()
    {
        // E.g. 40 s since load with 10 s paused returns 30.
        return Time.timeSinceLevelLoad - timePaused;
    }

    /**
     * Call this to pause the game.
     */
    public void SetPaused(bool paused)
    {
        this.paused = paused;
    }

    /**
     * Whether game is paused or not
     */
    public bool IsPaused()
    {
        return paused;
    }
}
