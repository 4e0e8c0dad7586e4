using System;
using UnityEngine;

/// <summary>
/// Sits on a scene prefab to give that scene its own camera and treasure-chest assets and its
/// gameplay cartridge. The static methods ask the active scene's config.
/// </summary>
public class SceneConfig : MonoBehaviour {

	public enum BEHAVIOR_TYPE {
		CAMERA_SCENE_BEGIN,
		CAMERA_SCENE_END,
		CAMERA_SCENE_IDLE,
		TREASURE_CHEST_ENTER,
		TREASURE_CHEST_EXIT,
		TREASURE_CHEST_AWARD
	}

	[Serializable]
	public class Behavior {
		public BEHAVIOR_TYPE type;
		public CharacterAsset asset;
	}

	public Behavior[] behaviors;
	public GameplayCartridge gameplayCartridge;

	/// <summary>
	/// The active scene's asset for the type, or fallback when the scene has none.
	/// </summary>
	public static CharacterAsset GetBehavior(BEHAVIOR_TYPE type, CharacterAsset fallback) {
		SceneConfig config = (SceneConfig)FindObjectOfType(typeof(SceneConfig));
		if(config != null && config.behaviors != null) {
			foreach(Behavior behavior in config.behaviors) {
				if(behavior.type == type && behavior.asset != null) {
					return behavior.asset;
				}
			}
		}
		return fallback;
	}

	/// <summary>
	/// Null when the active scene has no config or no cartridge.
	/// </summary>
	public static GameplayCartridge GetGameplayCartridge() {
		SceneConfig config = (SceneConfig)FindObjectOfType(typeof(SceneConfig));
		return config != null ? config.gameplayCartridge : null;
	}
}
