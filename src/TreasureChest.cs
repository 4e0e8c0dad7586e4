using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Represents the treasure chest object which has the possibility to give you new presents if you collect enough marbles.
/// You get a new present once per day but can play as many times as you want.
/// </summary>
public class TreasureChest : PelnozoMonoBehaviour
{

    /// <summary>
    /// Object used to play on enter.
    /// </summary>
    public CharacterAsset presentAward;


    /// <summary>
    /// Object used to play on enter. It is important to note that the enter asset is only played with the gross motion object, not the root object.
    /// The ending game object of the asset is the only one that gets tracked. This was done for no particular reason as a stylistic choice. Original idea
    /// was for game objects at the root level of the treasure chest that were irrelevant to the performance context be removed when exiting from the treasure chest.
    /// </summary>
    public CharacterAsset enterAsset;

    /// <summary>
    /// Object used to play on exit. It is important to note that the exit asset is only played with the gross motion object, not the root object.
    /// The ending game object of the asset is the only one that gets tracked. This was done for no particular reason as a stylistic choice. Original idea
    /// was for game objects at the root level of the treasure chest that were irrelevant to the performance context be removed when exiting from the treasure chest.
    /// </summary>
    public CharacterAsset exitAsset;
    public GameObject grossMotionObject;
    public GameObject rootObject;
    public GameObject awardHolder;


    /// <summary>
    /// The instance.
    /// </summary>
    private static TreasureChest instance = null;

    private List<GameObject> wasteBasket = new List<GameObject>();


    /// <summary>
    /// The private constructor keeps plain code from using new; the component is created by Unity
    /// and reached through Instance.
    /// </summary>
    private TreasureChest()
    {
    }
    
    /// <summary>
    /// Returns null and logs before any chest has run Awake; the last chest to wake becomes the
    /// instance.
    /// </summary>
    public static TreasureChest Instance
    {
        get
        {
            if (instance == null)
            {
                Debug.Log("doh!");
            }
            return instance;
        }
    }


    /// <summary>
    /// Awake this instance.
    /// </summary>
    public void Awake()
    {
        instance = this;
    }


    /// <summary>
    /// Enter the "treasure story". No parameters because the awarded present will always be the same present, the present which has been set
    /// on this scene object as a prefab.
    /// </summary>
    public float Enter()
    {
        // The object must be active before the asset plays on it; the return value is the asset's
        // duration from Play.
        grossMotionObject.SetActive(true);
        return Play(GetEnterStageAsset(), grossMotionObject);
    }

    /// <summary>
    /// Exit the treasure chest scene.
    /// </summary>
    public float Exit()
    {
        // The duration is returned at once while the coroutine plays the asset, hides the object
        // and then clears the awards.
        CharacterAsset exitAsset = GetExitStageAsset();
        StartCoroutine(RenderExit (exitAsset));
        return exitAsset.GetDurationSeconds();
    }

    /// <summary>
    /// Awards are destroyed immediately so none remain once the exit finishes.
    /// </summary>
    private void EmptyWasteBasket()
    {
        foreach (GameObject waste in wasteBasket)
        {
            DestroyImmediate(waste);
        }
        wasteBasket.Clear();
    }

    /// <summary>
    /// Award the user with a new treasure to play with.
    /// </summary>
    public float AwardRandomTreasure()
    {
        return AwardTreasure(TreasureRoom.GrantAwardObject());
    }


    /// <summary>
    /// Returns the award asset's duration without waiting, so callers can time their next step
    /// while the coroutine runs.
    /// </summary>
    public float AwardTreasure(GameObject treasure)
    {
        StartCoroutine(Award(treasure));
        return GetAwardAsset().GetDurationSeconds();
    }

    private IEnumerator Award(GameObject treasure)
    {
        // The treasure is queued for removal on exit, so every awarded object is destroyed on the
        // next Exit.
        wasteBasket.Add(treasure);
        awardHolder.SetActive(true);

        // Saves the scale before re-parenting so the treasure keeps its size inside the award
        // holder.
        Vector3 originalScale = treasure.transform.localScale;

        treasure.transform.parent = awardHolder.transform;
        treasure.transform.localScale = originalScale;

        treasure.transform.localPosition = Vector3.zero;
        // Removing the collider stops the awarded object from taking clicks while it is shown.
        Destroy(treasure.GetComponent<Collider>());
        yield return new WaitForSeconds(Play(GetAwardAsset(), rootObject));
    }

    private IEnumerator RenderExit(CharacterAsset asset)
    {
        // The object is hidden only after the exit asset has played to its end.
        yield return new WaitForSeconds(Play(asset, grossMotionObject));

        grossMotionObject.SetActive(false);

        EmptyWasteBasket();
        
    }

	/// <summary>
	/// Gets the award asset for awarding new treasure.
	/// </summary>
	/// <returns>The award object.</returns>
	protected CharacterAsset GetAwardAsset()
	{
		// The scene config may replace the inspector asset with its own award behaviour; the field
		// is passed as the fallback.
		return SceneConfig.GetBehavior(SceneConfig.BEHAVIOR_TYPE.TREASURE_CHEST_AWARD, presentAward);
	}

	/// <summary>
	/// Gets the enter asset for this story.
	/// </summary>
	/// <returns>The enter object.</returns>
	protected CharacterAsset GetEnterStageAsset()
	{
		return SceneConfig.GetBehavior(SceneConfig.BEHAVIOR_TYPE.TREASURE_CHEST_ENTER, enterAsset);
	}

	/// <summary>
	/// Gets the exit asset for this story.
	/// </summary>
	/// <returns>The exit object.</returns>
	protected CharacterAsset GetExitStageAsset()
	{
		return SceneConfig.GetBehavior(SceneConfig.BEHAVIOR_TYPE.TREASURE_CHEST_EXIT, exitAsset);
	}

}
