/*
 * Loads a scene in the background with activation held back, and stretches a GUI texture bar up to
 * 200 pixels as progress rises. The new scene activates once the bar is full.
 */
using UnityEngine;
using System.Collections;

public class LevelLoader : MonoBehaviour {
    public GameObject splashScreen;
    public CameraMask cameraMask;
    private AsyncOperation loader;
    private float lastProgress = 0f;
    public string levelName = "main";

    // Use this for initialization
    void Start () {
        StartCoroutine(RunScene());
    }
	
	// Update is called once per frame
	protected void Update () {
        if (loader != null)
        {
            // Progress halts at 0.9 while activation is held, so scaling by 1.112 lets it reach 1.
            // Each frame adds at most 0.02, so filling takes at least 50 frames.
            lastProgress = Mathf.Min(loader.progress * 1.112f, lastProgress + .02f);
            Rect z = gameObject.guiTexture.pixelInset;
            gameObject.guiTexture.pixelInset = new Rect(z.x, z.y, Mathf.Lerp(0, 200, lastProgress), z.height);
        }

        if (lastProgress >= 1)
        {
            loader.allowSceneActivation = true;
        }
	}

    protected IEnumerator RunScene()
    {
        loader = Application.LoadLevelAsync(levelName);
        loader.allowSceneActivation = false;

        yield return new WaitForEndOfFrame();
    }
}
