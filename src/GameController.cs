using UnityEngine;

public abstract class GameController : MonoBehaviour
{
    protected abstract GameView GetGameView();

    private float timePaused = 0;
    private bool paused;

    public virtual void Begin()
    {
    }

    /**
     * Called when user aborted game without finishing.
     */
    public virtual void Abort()
    {
    }

    /**
     * Base implementation will add pause time.
     */
    void Update()
    {
        if (paused)
        {
            // Pause time is summed so GetTimeSinceLevelLoad can leave it out; e.g. 30 s since load
            // with 5 s paused gives 25.
            timePaused += Time.deltaTime;
        }
    }

    /**
     * Used as a replacement for timeSinceLevelLoad that excludes pause time.
     */
    public float GetTimeSinceLevelLoad()
    {
        return Time.timeSinceLevelLoad - timePaused;
    }

    public void OnApplicationPause (bool pauseStatus) {
        // Only the app being paused pauses the game; coming back does not resume it, which needs
        // SetPaused(false).
        if(pauseStatus) {
            SetPaused(pauseStatus);
        }
    }

    /**
     * Call this to pause the game.
     */
    public void SetPaused(bool paused)
    {
        if (paused != this.paused)
        {
            this.paused = paused;
            if (paused)
            {
                GetGameView().OnPause();
            }
            else
            {
                GetGameView().OnResume();
            }
        }
    }

    public bool IsPaused ()
    {
        return paused;
    }
}
