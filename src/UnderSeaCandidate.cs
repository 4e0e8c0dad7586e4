/*
 * Controls a floating bubble that carries a Candidate. Each unpaused update moves the bubble,
 * applies an optional sine or circular wobble to the secondaryMotion child, and, once the bubble
 * passes y = 20, reports the candidate as not selected and destroys the bubble. A click marks the
 * bubble inactive, bursts its label and wrapping, and reports selection. The outcome methods then
 * play a clip and return its length so callers can wait. SetCandidate must be called first,
 * because updates skip a bubble with no candidate.
 */
using UnityEngine;
using System.Collections;

public class UnderSeaCandidate : PelnozoMonoBehaviour {
	private float driftSpeed;
	private Candidate candidate;
	private bool challengeComplete;
	public GameObject hintPrefab;
	public GameObject selectedPrefab;
	public BubbleLabel label;
	public GameObject wrappingVisual;
	public GameObject candidateHolder;
	public Transform secondaryMotion;
	public float floatSpeed = -3f;
	public AnimationClip successAnimation;
	public AnimationClip failureAnimation;
	public AnimationClip cleanUpAnimation;
	private SecondaryMotion secondaryMotionController;
	/// <summary>
	/// A click clears this flag; after that the bubble stops moving, ignores clicks, and CleanUp
	/// starts playing its clip.
	/// </summary>
	private bool candidateActive = true;

	public enum SecondaryMotionType
	{
		NONE, SINE, CIRCULAR
	}
	protected override void Start () {
		// Each bubble picks its sideways drift once, between -0.4 and 0.4 units per second.
		driftSpeed = Random.Range(-0.4f,0.4f);
	}

	public void SetCandidate(Candidate candidate){
		this.candidate = candidate;
		label.SetText (candidate.gameObject.GetComponent<CandidateMetadata> ().displayName);
		// Reparents the candidate into candidateHolder at its origin, so it travels with the
		// bubble.
		candidate.gameObject.transform.parent = candidateHolder.transform;
		candidate.transform.localPosition = Vector3.zero;
		}

	public void SetSecondaryMotion(SecondaryMotionType type, float magnitude, float periodSeconds){
		switch (type) {
		case SecondaryMotionType.NONE:
			break;
		case SecondaryMotionType.CIRCULAR:
			secondaryMotionController = new CircularMotion();
			break;
		case SecondaryMotionType.SINE:
			secondaryMotionController = new SineMotion();
			break;
		}

		if (secondaryMotionController != null) {
			secondaryMotionController.Magnitude = magnitude;
			secondaryMotionController.PeriodSeconds = periodSeconds;
		}
	}

	protected override void PausibleUpdate () {
		if (!candidateActive || (candidate == null)) {
			return;
		}

		// Translate moves along the object's local axes by default, scaled per second by
		// Time.deltaTime.
		transform.Translate (driftSpeed * Time.deltaTime, floatSpeed * Time.deltaTime, 0f);

		if (secondaryMotionController != null) {
			// Sets the child's local position outright each frame, so the wobble swings around a
			// fixed point and does not pile up.
			secondaryMotion.localPosition = secondaryMotionController.GetPosition (Time.deltaTime);
		}

		if (IsOffScreen ()) {
			candidate.OnNotSelected();
			Destroy(gameObject);
		}
	}

	protected virtual bool IsOffScreen(){
		return transform.position.y > 20f;
		}

	void OnClicked(){
		// Ignores clicks while paused, after an earlier click, and after ChallengeComplete.
		if (IsPaused () || !candidateActive || challengeComplete) {
			return;
		}
		candidateActive = false;

		if (selectedPrefab != null) {
			Instantiate(selectedPrefab, transform.position, transform.rotation);
		}
		if (wrappingVisual != null) {
			Destroy(wrappingVisual);
		}

		// Moves the label to the bubble's parent before it explodes, so it no longer follows the
		// bubble's movement.
		label.transform.parent = transform.parent;
		label.Explode ();

		candidate.OnSelected ();
	}
	
	public virtual void SetSpeed(float speed) {
		floatSpeed = speed;
	}

	/// <summary>
	/// An unclicked bubble is cleared away with the clean-up clip; a clicked one is left for
	/// OnSuccess, OnFailure or CleanUp.
	/// </summary>
	public void ChallengeComplete(){
		challengeComplete = true;
		if( candidateActive ){
			Abort ();
		}
	}

	/// <summary>
	/// Sets the child's MoveTo to travel from its current world position to the target, then
	/// returns whatever Play returns.
	/// </summary>
	public float OnSuccess(Vector3 position){
		CharacterAsset ca = new CharacterAsset();
		ca.animation = successAnimation;
		GA.API.Design.NewEvent(candidate.gameObject.GetComponent<CandidateMetadata>().displayName + " correct", 1f);
		secondaryMotion.gameObject.GetComponent<MoveTo>().startPosition = secondaryMotion.position;
		secondaryMotion.gameObject.GetComponent<MoveTo>().endPosition = position;
		return Play(ca, secondaryMotion.gameObject);
	}

	public float OnFailure(Vector3? position = null){
		GA.API.Design.NewEvent(candidate.gameObject.GetComponent<CandidateMetadata>().displayName + " inorrect Answer ", 1f);
		return PlayClip (failureAnimation, position, true);
	}
	
	/// <summary>
	/// An unclicked bubble returns 0 and stays as it is.
	/// </summary>
	public float CleanUp(Vector3? position = null){
		if (!candidateActive) {
			return PlayClip (cleanUpAnimation, position, true);		
		}
		return 0;
	}
	
	public float Abort(){
		return PlayClip (cleanUpAnimation, null, true);
	}

	public void ShowHint(){
		if (wrappingVisual != null) {
			GameObject hintObject = (GameObject)Instantiate (hintPrefab, transform.position, transform.rotation);
			hintObject.transform.parent = wrappingVisual.transform;
			hintObject.transform.localPosition = hintPrefab.transform.localPosition;
			hintObject.transform.localScale = hintPrefab.transform.localScale;
		}
	}

	/// <summary>
	/// If a position is given, MoveTo goes from here to there. Adds an Animation component if none
	/// exists, plays the clip under its own name, and returns the clip length, e.g. 1.5 for a 1.5 s
	/// clip, with destruction scheduled after that time when destroy is set.
	/// </summary>
	private float PlayClip(AnimationClip clip, Vector3? position, bool destroy){
		if (position.HasValue) {
			gameObject.GetComponent<MoveTo>().startPosition = transform.position;
			gameObject.GetComponent<MoveTo>().endPosition = position.Value;
		}

		Animation animation = gameObject.GetComponent<Animation> ();
		if (animation == null) {
			animation = gameObject.AddComponent<Animation> ();
		}
		animation.AddClip (clip, clip.name);
		animation.Play (clip.name);

		if( destroy ){
			StartCoroutine( Suicide(clip.length));
		}

		return clip.length;
	}

	/// <summary>
	/// WaitForSeconds follows Time.timeScale, so a slowed game delays the destruction.
	/// </summary>
	private IEnumerator Suicide(float ttl){
		yield return new WaitForSeconds(ttl);
		Destroy(gameObject);
	}
	
}
