using UnityEngine;

/// <summary>
/// Shows the score in a TextMesh.
/// </summary>
public class Score : MonoBehaviour {
    /// <summary>
    /// Found on this object or its children when not set.
    /// </summary>
    public TextMesh scoreText;

    public void SetScore(int score) {
        if(scoreText == null) {
            scoreText = GetComponentInChildren<TextMesh>();
        }
        scoreText.text = "" + score;
    }
}
