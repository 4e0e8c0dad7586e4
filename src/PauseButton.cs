using UnityEngine;

/// <summary>
/// Pauses the game when tapped. Disabled, it is hidden and cannot be tapped.
/// </summary>
public class PauseButton : PelnozoMonoBehaviour {

    public void Enable() {
        gameObject.SetActive(true);
    }

    public void Disable() {
        gameObject.SetActive(false);
    }

    public void OnMouseDown() {
        SetPaused(true);
    }
}
