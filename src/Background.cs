using UnityEngine;

/// <summary>
/// Little class to handle behaviors on a background object. It should be on every scene so that behaviors which apply to every scene,
/// and which require a background object can be supported on the Background object itself.
/// </summary>
public class Background : MonoBehaviour
{

    /// <summary>
    /// Renderer for 3d text of the title of the screen.
    /// </summary>
    public TextMesh titleTextMesh;
    public TextMesh totalCoinsTextMesh;
    public GameObject moreCoinsButton;
    public string title;
    public string totalCoins;

    /// <summary>
    /// Pushes the inspector title into the text mesh; StoreScene also sets it right after
    /// instantiation.
    /// </summary>
    void Start()
    {
        SetTitle(title);
    }

	public void EnableMoreCoinsButton(bool enable)
	{
		moreCoinsButton.SetActive(enable);
	}

	/// <summary>
	/// Both the stored string and the displayed text change together; the text mesh must be
	/// assigned.
	/// </summary>
	public void SetTotalCoins(string total)
	{
		totalCoins = total;
		totalCoinsTextMesh.text = total;
	}

	public void SetTitle(string title)
	{
       this.title = title;
       titleTextMesh.text = title;
    }
}
