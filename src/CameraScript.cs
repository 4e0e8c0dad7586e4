/*
 * Positions the camera. SetDesiredPosition starts a coroutine that moves it to one of three
 * inspector transforms, and Update can make it track another object's x coordinate. The scene
 * begin, end and idle methods play an asset chosen through SceneConfig and return what Play
 * returns. A static instance set in Awake gives other code access.
 */
using UnityEngine;

public class CameraScript : PelnozoMonoBehaviour {

	public Transform gamePlayPosition;
	public Transform menuPosition;
	public Transform wideShot;
	public CharacterAsset sceneBeginAsset;
	public CharacterAsset sceneEndAsset;
	public CharacterAsset sceneIdleAsset;
	
	public enum Positions {
		GAMEPLAY,
		MENU,
		WIDE
	}
	
	private static CameraScript instance;
	
	private GameObject following;
	
	public float defaultDurationSeconds = 1f;
	
	private CameraScript() {
	}
	
	public void Awake() {
		gameObject.camera.transparencySortMode = TransparencySortMode.Orthographic;
		// Each Awake overwrites the instance, so the last camera to wake is the one returned.
		instance = this;
	}
	
	public static CameraScript Instance {
		get {
			if (instance == null) {
				// Only logs; callers still receive null.
				Debug.Log("doh!");
			}
			
			return instance;
		}
	}
	
	private Vector3 followingOffset;
	
	private Transform GetTransformFromPosition(Positions position) {
		Transform positionToReturn = null;
		
		switch(position) {
			case Positions.GAMEPLAY : 
			positionToReturn = gamePlayPosition;
			break;
		
			case Positions.WIDE : 
			positionToReturn = wideShot;
			break;
			
			// MENU and any other value map to menuPosition.
			default  : 
			positionToReturn = menuPosition;
			break;
		}
		
		return positionToReturn;
	}
	
	public void SetDesiredPosition(Positions position) {
		SetDesiredPosition(position, defaultDurationSeconds);
	}
	
	public void SetDesiredPosition(Positions position, float durationSeconds) {
		
		Debug.Log("setting camera pos to " + position);
		
		Transform desiredPosition = GetTransformFromPosition(position);
		
		// Both position and rotation are targeted, and the move runs as a coroutine on this
		// object.
		StartCoroutine(ObjectUtil.Move(gameObject.transform,  desiredPosition.position, desiredPosition.rotation, durationSeconds));
	}
	
	public float BeginScene() {
		return Play(GetSceneBeginAsset());
	}
	
	public float EndScene() {
		return Play(GetSceneEndAsset());
	}
	
	public float SceneIdle() {
		return Play(GetSceneIdleAsset());
	}
	
	public void FollowObject(GameObject o) {
		following = o;
	}

	// Update is called once per frame
	private void Update () {
		if (following != null) {
			Vector3 position = following.transform.position;
			// Only x follows the target; height and depth stay as they were.
			gameObject.transform.position = new Vector3(position.x, gameObject.transform.position.y, gameObject.transform.position.z);
		}
	}

	protected CharacterAsset GetSceneBeginAsset() {
		// The inspector asset is passed along with the behaviour type so that SceneConfig can pick
		// the asset to use.
		return SceneConfig.GetBehavior(SceneConfig.BEHAVIOR_TYPE.CAMERA_SCENE_BEGIN, sceneBeginAsset);
	}
	
	protected CharacterAsset GetSceneEndAsset() {
		return SceneConfig.GetBehavior(SceneConfig.BEHAVIOR_TYPE.CAMERA_SCENE_END, sceneEndAsset);
	}
	
	protected CharacterAsset GetSceneIdleAsset() {
		return SceneConfig.GetBehavior(SceneConfig.BEHAVIOR_TYPE.CAMERA_SCENE_IDLE, sceneIdleAsset);
	}
}
