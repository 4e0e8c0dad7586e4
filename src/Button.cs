using System;
using System.Collections;
using UnityEngine;

public class Button : PelnozoMonoBehaviour
{

    public String onClickMessage;
    public GameObject popPrefab;
    public CharacterAsset clickAsset;

    public virtual void OnMouseDown()
    {
        StartCoroutine(HandleClick());
    }

    private IEnumerator HandleClick()
    {
        // Instantiate pop prefab
        if (popPrefab != null)
        {
            // The pop effect spawns in the button's place; the button is destroyed once its click
            // is handed on, so that its own wait for the click's sound is not cut short.
            Instantiate(popPrefab, gameObject.transform.position, gameObject.transform.rotation);
        }

        // Needs both clip and sound; the message waits for the longer of the two.
        if (clickAsset != null && clickAsset.animation != null && clickAsset.audio != null)
        {
            yield return new WaitForSeconds(Play(clickAsset));
        }

        if (gameObject.GetComponent<EventHelper>())
        {
            gameObject.GetComponent<EventHelper>().SendEvent();
        }

        gameObject.SendMessageUpwards(onClickMessage);
        if (popPrefab != null) Destroy(gameObject);
    }
}
