/*
 * Opens a fixed store page in the platform's browser when clicked.
 */
using UnityEngine;

public class Link : MonoBehaviour
{
    public void OnMouseDown()
    {
        string url = "https://itunes.apple.com/us/app/sample-adventure/id000000000?mt=8";
        Application.OpenURL(url);
    }
}
