/*
 * Drives a character's reactions by playing CharacterAsset clips through the inherited Play on the
 * mouth or gross-motion object. The seconds Play returns serve both as each method's result and as
 * the wait before an animator bool is cleared. Speech lines are looked up by name from allAssets,
 * entering and leaving the stage are guarded by onStage, and nextPokeTime throttles pokes. Hat and
 * moustache sockets hold one decoration each, and trigger overlaps go to an optional delegate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Character : PelnozoMonoBehaviour {
    private static int ANIM_PARAM_HAPPY = Animator.StringToHash("Happy");
    private static int ANIM_PARAM_SAD = Animator.StringToHash("Sad");
    private static int ANIM_PARAM_EXITING = Animator.StringToHash("Exiting");
    private static int ANIM_PARAM_ENTERING = Animator.StringToHash("Entering");
    private static int ANIM_PARAM_POKED = Animator.StringToHash("Poked");

    public Animator rootMotionAnimator;
    public CharacterAsset[] allAssets;
    public GameObject grossMotionObject;
    public GameObject rootObject;
    public GameObject hatSocket;
    public GameObject moustacheSocket;
    public GameObject mouthObject;
    public CharacterAsset enterStageAsset;
    public CharacterAsset exitStageAsset;
    public CharacterAsset pokeAsset;
    public CharacterAsset cheerAsset;
    public CharacterAsset sadAsset;

    private static string KUDOS_PREFIX = "KUDOS_";
    private static string WRONG_PREFIX = "WRONG_";

    private CharacterDelegate characterDelegate;
    /// <summary>
    /// Starts true, so EnterStage does nothing until ExitStage has run once.
    /// </summary>
    private bool onStage = true;
    /// <summary>
    /// The Time.fixedTime before which further pokes are ignored; its zero start lets the first
    /// poke through.
    /// </summary>
    private float nextPokeTime;
    /// <summary>
    /// Built lazily from allAssets on the first GetAsset call.
    /// </summary>
    private Dictionary<string, CharacterAsset> assetMap;

    public float Kudos() {

	// Random.Range on ints excludes the upper bound, so this picks one of KUDOS_1 to KUDOS_5.
	return Kudos(""+UnityEngine.Random.Range(1,6));
    }

    public float Kudos(string whichOne) {
        return Play(GetAsset(KUDOS_PREFIX+whichOne), mouthObject);
    }

    public float WrongAnswer() {
        // Picks one of WRONG_1 to WRONG_4, since the upper bound 5 is excluded.
        return WrongAnswer("" + UnityEngine.Random.Range(1, 5));
    }

    public float WrongAnswer(string whichOne) {
        return Play(GetAsset(WRONG_PREFIX+whichOne), mouthObject);
    }

    public float EnterStage() {
        if(onStage) {
            return 0;
        }       
        onStage = true;
        StartCoroutine(EnterStageRoutine());
        // Returns the asset's animation length plus its audio length straight away, while the
        // routine plays it.
        return GetEnterStageAsset().GetDurationSeconds();
    }

    private IEnumerator EnterStageRoutine() {
        rootMotionAnimator.SetBool(ANIM_PARAM_ENTERING, true);
        // Keeps Entering true for as long as Play reports the clip lasts, then clears it.
        yield return new WaitForSeconds(Play(GetEnterStageAsset(), grossMotionObject));
        rootMotionAnimator.SetBool(ANIM_PARAM_ENTERING, false);
    }

    public float ExitStage() {
        if(!onStage) {
            return 0;
        }
        onStage = false;
        StartCoroutine(ExitStageRoutine());
        return GetExitStageAsset().GetDurationSeconds();
    }

    private IEnumerator ExitStageRoutine() {
        rootMotionAnimator.SetBool(ANIM_PARAM_EXITING, true);
        yield return new WaitForSeconds(Play(GetExitStageAsset(), grossMotionObject));
        rootMotionAnimator.SetBool(ANIM_PARAM_EXITING, false);
    }

    public float ActCheerful() {
        SetAndResetAnimatorParam(ANIM_PARAM_HAPPY);
        return Play(cheerAsset, mouthObject);
    }

    public float ActSad() {
        SetAndResetAnimatorParam(ANIM_PARAM_SAD);
        return Play(sadAsset, mouthObject);
    }

    public virtual float Poke() {
        Debug.Log("Poke");
        // This call comes before the cooldown check, so it runs for every poke, including ignored
        // ones.
        GA.API.Design.NewEvent(gameObject.name+" poked", 1);
        if(Time.fixedTime >= nextPokeTime) {
            float dur = Play(pokeAsset, mouthObject);
            SetAndResetAnimatorParam(ANIM_PARAM_POKED);
            // Example: a poke at 10 s whose clip lasts 2 s sets nextPokeTime to 12, so pokes
            // before then return 0.
            nextPokeTime = Time.fixedTime + dur;
            return dur;
        }
        return 0;
    }

    private void SetAndResetAnimatorParam(int param) {
        StartCoroutine(SetAndResetAnimatorParamRoutine(param));
    }

    private IEnumerator SetAndResetAnimatorParamRoutine(int param) {
        rootMotionAnimator.SetBool(param, true);
        // The bool stays true for 0.1 s so the animator can pick it up before it is cleared.
        yield return new WaitForSeconds(0.1f);
        rootMotionAnimator.SetBool(param, false);
    }

    protected virtual CharacterAsset GetEnterStageAsset() {
        return enterStageAsset;
    }

    protected virtual CharacterAsset GetExitStageAsset() {
        return exitStageAsset;
    }

    protected CharacterAsset GetAsset(string name) {
        if(assetMap == null) {
            assetMap = new Dictionary<string, CharacterAsset>(allAssets.Length);
            foreach(CharacterAsset asset in allAssets) {
                // Where two assets share a name, the later one wins.
                assetMap[asset.name] = asset;
            }
        }
        CharacterAsset result = null;
        // A missing name leaves result null.
        assetMap.TryGetValue(name, out result);
        return result;
    }

    /**
	 * Attach some clothing (or decoration) to the Character's body.
	 * 
	 * Remove previously equipped decoration (if there is one already equipped).
	 */
    public void EquipHat(GameObject hatPrefab) {
        if (hatSocket != null) {
            // remove any previously equipped stuff
            foreach (Transform trans in hatSocket.GetComponentsInChildren<Transform>()) {
                if (hatSocket != trans.gameObject) {
                    GameObject.Destroy(trans.gameObject);
                }
            }
            // equip it if we need to
            if (hatPrefab != null) {
                GameObject theHat = (GameObject) GameObject.Instantiate(hatPrefab);
                theHat.transform.parent = hatSocket.transform;
                theHat.transform.localPosition = Vector3.zero;
                // The new child is centred on the socket, takes the socket's local rotation and
                // keeps the prefab's own scale.
                theHat.transform.localRotation = hatSocket.transform.localRotation;
                theHat.transform.localScale = hatPrefab.transform.localScale;
            }
        }
    }

    public void EquipMoustache(GameObject moustachePrefab) {
        if (moustacheSocket != null) {
            // remove any previously equipped stuff
            foreach (Transform trans in moustacheSocket.GetComponentsInChildren<Transform>()) {
                if (moustacheSocket != trans.gameObject) {
                    GameObject.Destroy(trans.gameObject);
                }
            }
            // equip it if we need to
            if (moustachePrefab != null) {
                GameObject theMoustache = (GameObject) GameObject.Instantiate(moustachePrefab);
                theMoustache.transform.parent = moustacheSocket.transform;
                theMoustache.transform.localPosition = Vector3.zero;
                theMoustache.transform.localRotation = moustacheSocket.transform.localRotation;
                theMoustache.transform.localScale = moustachePrefab.transform.localScale;
            }
        }
    }

    public void SetDelegate(CharacterDelegate d) {
        this.characterDelegate = d;
    }

    public void OnCollide(Collider collider) {
        // Does nothing when no delegate has been set.
        if (characterDelegate != null) {
            characterDelegate.OnCollide(collider);
        }	
    }

    // The physics reports overlaps here; a destroyed delegate (its scene gone) hears nothing.
    private void OnTriggerEnter(Collider other) {
        // Casting to UnityEngine.Object uses Unity's overloaded equality, which treats a destroyed
        // delegate as null; a delegate that is not a UnityEngine.Object fails the cast and is
        // never called.
        if ((characterDelegate as UnityEngine.Object) != null) OnCollide(other);
    }
}
