using UnityEngine;

/// <summary>
/// Extra play a scene plugs into the gameplay state (found through its SceneConfig): told when the
/// state starts and ends.
/// </summary>
public abstract class GameplayCartridge : PelnozoMonoBehaviour {
    public abstract void OnActivate();
    public abstract void OnDeactivate();
}
