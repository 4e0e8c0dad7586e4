/*
 * Builds in code, at run time, the scene the app would otherwise load. Start registers level
 * "main" with PlayerLoop so that loading it calls Build, puts up the splash with its LevelLoader,
 * and runs one frame. Build first turns the States and Transitions tables into an
 * AnimatorController and gives it to the ApplicationController's Animator. It then creates the
 * remaining scene objects and fills their fields. Every root made through Obj or Instance goes
 * into the shared roots list and is switched on only in Build's last loop. CurrentState maps the
 * Animator's current state hash back to one of the States names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What Unity's editor would hold: the splash, and the main scene's objects with their inspector
/// fields and the Animator graph of the app states. Engine scenes are not written, so they are
/// built here in code.
/// </summary>
public static class MainScene {

	/// <summary>
	/// The order matters: the stub Animator starts in the first state added, and Build adds them in
	/// this order, so "Title" is where the app begins. Every name used in Transitions must appear
	/// here, or AddTransition's FindState throws ArgumentException during Build.
	/// </summary>
	public static readonly string[] States = {
		"Title", "Main", "QuestIntro", "RoundSelection", "RoundIntro", "Gameplay", "RoundSuccess",
		"RoundFailure", "QuestVictory", "QuestFinale", "Store", "TreasureRoom"
	};

	/// <summary>
	/// from, to, then the conditions: "P" (true), "!P" (false), "P>n", "P<n", "P=n". A quest of one
	/// round has no map, so leaving its round returns to the quest selection; a quest's last round
	/// won leads to its victory.
	/// </summary>
	static readonly string[][] Transitions = {
		new[] {"Title", "Main", "TitleComplete"},
		new[] {"Main", "Title", "AbortQuestSelection"},
		new[] {"Main", "QuestIntro", "QuestSelected"},
		new[] {"Main", "Store", "DisplayStore"},
		new[] {"Main", "TreasureRoom", "EnterTreasureRoom"},
		new[] {"Store", "Main", "!DisplayStore"},
		new[] {"TreasureRoom", "Main", "ExitTreasureRoom"},
		new[] {"QuestIntro", "RoundSelection", "QuestIntroduced"},
		new[] {"RoundSelection", "RoundIntro", "SelectedRound>-1"},
		new[] {"RoundSelection", "Main", "AbortRoundSelection"},
		new[] {"RoundIntro", "Gameplay", "RoundIntroduced"},
		new[] {"Gameplay", "RoundSelection", "ChallengeAborted", "TotalNumberOfRounds>1"},
		new[] {"Gameplay", "Main", "ChallengeAborted", "TotalNumberOfRounds<2"},
		new[] {"Gameplay", "RoundSuccess", "RoundComplete", "ChallengeComplete"},
		new[] {"Gameplay", "RoundFailure", "RoundComplete", "!ChallengeComplete"},
		new[] {"RoundSuccess", "QuestVictory", "RoundSuccessComplete", "RoundsRemaining=0"},
		new[] {"RoundSuccess", "RoundSelection", "RoundSuccessComplete", "SelectRound", "TotalNumberOfRounds>1"},
		new[] {"RoundSuccess", "Main", "RoundSuccessComplete", "SelectRound", "TotalNumberOfRounds<2"},
		new[] {"RoundSuccess", "RoundIntro", "RoundSuccessComplete", "RoundsRemaining>0"},
		new[] {"RoundFailure", "RoundSelection", "RoundFailureComplete", "TotalNumberOfRounds>1"},
		new[] {"RoundFailure", "Main", "RoundFailureComplete", "TotalNumberOfRounds<2"},
		new[] {"QuestVictory", "QuestFinale", "QuestVictoryComplete"},
		new[] {"QuestFinale", "Main", "QuestFinaleComplete"},
	};

	/// <summary>
	/// Null until Build runs, which is why CurrentState reports "Splash" before then.
	/// </summary>
	static Animator stateMachine;

	/// <summary>
	/// The splash: a progress bar whose LevelLoader loads level "main".
	/// </summary>
	public static void Start() {
		// The registration comes before the first frame, so the level exists by the time the
		// loader runs.
		PlayerLoop.RegisterLevel("main", () => Build());
		GameObject splash = new GameObject("Splash");
		// The bar starts with zero width and a height of 20.
		splash.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 0, 20);
		splash.AddComponent<LevelLoader>().splashScreen = splash;
		PlayerLoop.Frame();
	}

	/// <summary>
	/// The app state that the Animator is in, by name.
	/// </summary>
	public static string CurrentState() {
		if(stateMachine == null) return "Splash";
		// Only layer 0 is read. The stub reports the full path hash, "Base Layer." plus the state
		// name.
		int hash = stateMachine.GetCurrentAnimatorStateInfo(0).nameHash;
		// Array.Find returns null when no name in States produces the hash.
		return Array.Find(States, s => Animator.StringToHash("Base Layer." + s) == hash);
	}

	static GameObject Load(string path) {
		return (GameObject) Resources.Load(path, typeof(GameObject));
	}

	/// <summary>
	/// Filled by Obj and Instance, and read once by Build's final activation loop. Objects created
	/// with a parent are not listed: they become active with their root through activeInHierarchy.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>
	/// A new object; a root stays inactive until the whole scene is wired, as Unity fills the
	/// inspector fields before Awake.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null) {
		GameObject o = new GameObject(name);
		if(parent != null) {
			o.transform.parent = parent;
		} else {
			// An inactive root also keeps every child inactive, so children never need to be
			// switched off themselves.
			o.SetActive(false);
			roots.Add(o);
		}
		return o;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	static AudioClip Clip(string name) {
		// Every clip made here reports a length of 30, whatever its name.
		return new AudioClip { name = name, length = 30 };
	}

	public static GameObject Build() {
		AnimatorController graph = new AnimatorController();
		foreach(string state in States) graph.AddState(state);
		foreach(string[] t in Transitions) {
			List<AnimatorCondition> conditions = new List<AnimatorCondition>();
			// Entries from index 2 onward are conditions, and all of them must hold together. An
			// entry with only two names would transition unconditionally.
			for(int i = 2; i < t.Length; i++) conditions.Add(Condition(t[i]));
			graph.AddTransition(t[0], t[1], conditions.ToArray());
		}
		// Cleared here so that a second Build does not switch on again the roots of an earlier
		// build.
		roots.Clear();
		GameObject app = Obj("ApplicationController");
		stateMachine = app.AddComponent<Animator>();
		stateMachine.runtimeAnimatorController = graph;
		// See the SelectedRound transition: without this, RoundSelection would pass on to
		// RoundIntro in the first frame it is evaluated.
		stateMachine.SetInteger("SelectedRound", -1);
		app.AddComponent<ApplicationController>();

		Add<ApplicationConfig>("ApplicationConfig");
		Add<SceneManager>("SceneManager");
		Add<MatchingGameController>("MatchingGameController");
		BuildCamera();
		BuildAudio();
		BuildHandlers();
		Instance("Prefabs/Dungee");
		Instance("Prefabs/Squirt");
		Instance("Prefabs/StoreMask");
		PauseButton pause = Add<PauseButton>("PauseButton");
		pause.transform.position = new Vector3(7, 5, 0);
		pause.gameObject.AddComponent<BoxCollider>();
		Score score = Add<Score>("Score");
		score.transform.position = new Vector3(-7, 5, 0);
		score.scoreText = score.gameObject.AddComponent<TextMesh>();
		// Activation follows creation order, so every field set above is already filled when each
		// object wakes.
		foreach(GameObject root in roots) root.SetActive(true);
		return app;
	}

	/// <summary>
	/// A root object made from a prefab in Resources, for the objects with many parts.
	/// </summary>
	static GameObject Instance(string path) {
		GameObject prefab = Load(path);
		// Instantiate's own name for the copy is replaced just below by the prefab's name.
		GameObject o = (GameObject) UnityEngine.Object.Instantiate(prefab);
		o.name = prefab.name;
		// Held inactive like an Obj root until the end of Build.
		o.SetActive(false);
		roots.Add(o);
		return o;
	}

	static void BuildHandlers() {
		Handler<TitleSceneScript>("Title").backgroundMusic = Clip("title_music");
		Handler<MainSceneScript>("Main");
		Handler<QuestIntroScript>("QuestIntro");
		Handler<RoundSelectionScript>("RoundSelection");
		Handler<RoundIntroScript>("RoundIntro").backgroundMusic = Clip("round_music");
		GameplayScript gameplay = Handler<GameplayScript>("Gameplay");
		gameplay.floatingPrefab = Load("Prefabs/Bubble");
		gameplay.sinkingPrefab = Load("Prefabs/Parachute");
		gameplay.sinkingPrefab2 = Load("Prefabs/Anchor");
		gameplay.awardPrefab = Load("Prefabs/Coin");
		gameplay.InGameMenuPrefab = Load("Prefabs/InGameMenu");
		gameplay.backgroundMusic = Clip("gameplay_music");
		RoundSuccessScript success = Handler<RoundSuccessScript>("RoundSuccess");
		success.roundSuccessPrefab = Load("Prefabs/RoundSuccess");
		success.starPrefab = Load("Prefabs/Star");
		success.rewardPrefab = Load("Prefabs/Coin");
		success.backgroundMusic = Clip("success_music");
		Handler<RoundFailureScript>("RoundFailure");
		Handler<QuestVictoryScript>("QuestVictory").backgroundMusic = Clip("victory_music");
		Handler<QuestFinaleScript>("QuestFinale");
		Handler<StoreScript>("Store");
		Handler<TreasureRoomScript>("TreasureRoom").backgroundMusic = Clip("treasure_music");
	}

	static T Handler<T>(string state) where T : ApplicationStateHandler {
		T handler = Add<T>(state + "Handler");
		// Stored in the same "Base Layer." full-path form that CurrentState hashes. For example,
		// "Title" gives an object named "TitleHandler" with state "Base Layer.Title".
		handler.state = "Base Layer." + state;
		return handler;
	}

	static AnimatorCondition Condition(string text) {
		// "!DisplayStore" becomes IfNot, which holds while the parameter is 0 or false.
		if(text.StartsWith("!")) return new AnimatorCondition(text.Substring(1), AnimatorConditionMode.IfNot, 0);
		// Only the first operator counts, so a minus sign after it belongs to the number.
		// "SelectedRound>-1" gives at = 13, mode Greater and threshold -1. "TotalNumberOfRounds<2"
		// gives at = 19, mode Less and threshold 2. A malformed number makes float.Parse throw.
		int at = text.IndexOfAny(new[] {'>', '<', '='});
		if(at < 0) return new AnimatorCondition(text, AnimatorConditionMode.If, 0);
		AnimatorConditionMode mode = text[at] == '>' ? AnimatorConditionMode.Greater
			: text[at] == '<' ? AnimatorConditionMode.Less : AnimatorConditionMode.Equals;
		return new AnimatorCondition(text.Substring(0, at), mode, float.Parse(text.Substring(at + 1)));
	}

	static void BuildCamera() {
		Camera camera = Add<Camera>("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		CameraScript script = camera.gameObject.AddComponent<CameraScript>();
		// One MenuPosition transform, placed at the camera's own position, serves as all three
		// camera targets. Moving the camera to any of them leaves it where it is.
		script.menuPosition = Obj("MenuPosition").transform;
		script.menuPosition.position = camera.transform.position;
		script.gamePlayPosition = script.menuPosition;
		script.wideShot = script.menuPosition;
		// A child of the camera, so it follows the camera and is not one of the roots.
		MeshRenderer mask = Add<MeshRenderer>("CameraMask", camera.transform);
		// Black with alpha 0, so the mask starts fully transparent.
		mask.material = new Material { color = new Color(0, 0, 0, 0) };
		mask.gameObject.AddComponent<CameraMask>();
	}

	static void BuildAudio() {
		Audio audio = Add<Audio>("Audio");
		// All four sources are children of Audio, so they become active together with that single
		// root.
		audio.vocals = Add<AudioSource>("Vocals", audio.transform);
		audio.backgroundMusicA = Add<AudioSource>("MusicA", audio.transform);
		audio.backgroundMusicB = Add<AudioSource>("MusicB", audio.transform);
		audio.effects = Add<AudioSource>("Effects", audio.transform);
	}
}
