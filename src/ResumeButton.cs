/*
 * Unpauses the scene's GameController, found once at Start, when clicked.
 */
using UnityEngine;

public class ResumeButton : MonoBehaviour
{
    private GameController gameController;

    void Start()
    {
        gameController = (GameController)GameObject.FindObjectOfType(typeof(GameController));
    }

    public void OnMouseDown()
    {
        gameController.SetPaused(false);
    }
}
