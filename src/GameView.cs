/*
 * Contract for views that react to the game pausing and resuming.
 */
using UnityEngine;

public interface GameView
{
    void OnPause();
    void OnResume();
}
