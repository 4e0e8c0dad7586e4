using UnityEngine;

/// <summary>
/// Shows the score in a TextMesh.
/// </summary>
public class Score : MonoBehaviour {
    public TextMesh scoreText;

    public void SetScore(int score) {
        scoreText.text = "" + score;
    }
}
