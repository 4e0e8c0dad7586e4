/*
 * Checks the game's smaller components one scene at a time, driving them through PlayerLoop
 * frames, static Input state and Program taps and drags. Each test starts from PlayerLoop.Reset
 * and then builds only the objects it needs. Results are read back from engine state such as
 * transforms, light intensities, played clips, opened URLs and analytics events. Messages sent to
 * a Recorder are read back in arrival order. Animated and Clickable build the shared setups: an
 * animator graph with four states, and a main camera with colliders for tapping.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Receives the messages that the components send.
/// </summary>
public class Recorder : MonoBehaviour {
	/// <summary>
	/// Holds every message heard, in arrival order, so the tests can compare it with a whole
	/// expected sequence.
	/// </summary>
	public readonly List<string> got = new List<string>();
	/// <summary>
	/// String concatenation turns a null argument into plain "Heard" and a true bool into
	/// "HeardTrue", the two forms the click test expects.
	/// </summary>
	void Heard(object arg) { got.Add("Heard" + arg); }
	/// <summary>
	/// Records only the method name, such as "OnStageCurtainOpen" from the stage's listeners.
	/// </summary>
	void OnCharacterMessage(string method) { got.Add(method); }
}

/// <summary>
/// The other components, called as their callers do, with the engine objects that Unity would
/// give them.
/// </summary>
public class ComponentTests {

	/// <summary>
	/// An animated object whose graph goes rest -> going (param) -> there -> leaving (!param) -> rest.
	/// </summary>
	static T Animated<T>(string param, params string[] s) where T : Component {
		AnimatorController graph = new AnimatorController();
		// Every state is added with the same 0.5, which the 0.3 s and 0.8 s checks in the first
		// test sit either side of.
		foreach(string state in s) graph.AddState(state, 0.5f);
		// The names are used by position: s[0] rest, s[1] going, s[2] there, s[3] leaving, so
		// fewer than four names throws IndexOutOfRangeException.
		graph.AddTransition(s[0], s[1], new AnimatorCondition(param, AnimatorConditionMode.If));
		// The exit-time transitions have no condition, so going and leaving move on once they have
		// played out, whatever the parameter is.
		graph.AddTransition(s[1], s[2]).hasExitTime = true;
		graph.AddTransition(s[2], s[3], new AnimatorCondition(param, AnimatorConditionMode.IfNot));
		graph.AddTransition(s[3], s[0]).hasExitTime = true;
		// The object is named after the component type, for example "Sign".
		GameObject o = new GameObject(typeof(T).Name);
		// The animator goes on first, so it is already on the object when T is added.
		o.AddComponent<Animator>().runtimeAnimatorController = graph;
		return o.AddComponent<T>();
	}

	/// <summary>
	/// The main camera, 10 units in front of the world's origin, and a collider on each object to
	/// click, so that the clicks land as the start delivers them.
	/// </summary>
	static void Clickable(params GameObject[] objects) {
		GameObject camera = new GameObject("Main Camera");
		// The MainCamera tag is what makes this the main camera that taps are cast from.
		camera.AddComponent<Camera>().tag = "MainCamera";
		// The camera sits 10 units back along z, so objects at z = 0 are in front of it.
		camera.transform.position = new Vector3(0, 0, -10);
		// Only objects with a collider can be hit by a tap.
		foreach(GameObject o in objects) o.AddComponent<BoxCollider>();
	}

	[Fact]
	public void SignStageAndReefFollowTheirAnimatorsAndReportEnteredStates() {
		PlayerLoop.Reset();
		Sign sign = Animated<Sign>("SignDown", "Up", "Lowering", "Down", "Raising");
		Stage stage = Animated<Stage>("Open", "CurtainClosed", "CurtainOpening", "CurtainOpen", "CurtainClosing");
		WreckReef reef = Animated<WreckReef>("ShowSet", "idle_hidden", "reveal", "idle_revealed", "hide");
		Recorder heard = new GameObject("Heard").AddComponent<Recorder>();
		// As a listener, the recorder gets an "OnStage" + state message for every state the stage
		// enters.
		stage.AddListener(heard.gameObject);
		AnimatorEventGenerator events = stage.gameObject.AddComponent<AnimatorEventGenerator>();
		events.destination = heard.gameObject;
		// This fires only on entering CurtainClosed, recorded as "HeardClosed". Since the starting
		// CurtainClosed is not reported, it appears once, at the very end.
		events.eventHandlers = new[] {new AnimatorEvent {state = "Base Layer.CurtainClosed", method = "Heard", argument = "Closed"}};
		// The test expects this to mirror the stage animator's "Open" parameter on read and to
		// drive it on write.
		ApplicationState state = stage.gameObject.AddComponent<ApplicationState>();
		sign.Lower();           // before Start: kept until the animator is found
		stage.OpenCurtain();
		reef.Enter();
		// At 0.3 s all three are still in their going state.
		PlayerLoop.Run(0.3f);
		Assert.False(sign.IsDown() || stage.IsCurtainOpen() || reef.IsOnStage());
		// Now 0.8 s in total, so the 0.5 going state is over and each has arrived.
		PlayerLoop.Run(0.5f);
		Assert.True(sign.IsDown() && stage.IsCurtainOpen() && reef.IsOnStage() && state.getBool("Open"));
		sign.Raise();
		// The curtain is closed through the parameter instead of a Stage method.
		state.SetBool("Open", false);
		reef.Exit();
		// The 1.2 s covers the 0.5 leaving state and the return to rest.
		PlayerLoop.Run(1.2f);
		Assert.False(sign.IsDown() || stage.IsCurtainOpen() || reef.IsOnStage());
		// The generator is quiet about the state it starts in.
		Assert.Equal(new[] {"OnStageCurtainClosed", "OnStageCurtainOpening", "OnStageCurtainOpen",
			"OnStageCurtainClosing", "OnStageCurtainClosed", "HeardClosed"}, heard.got);
	}

	[Fact]
	public void LightBoardRampsAndSimpleLightFadesWithCompletionMessages() {
		PlayerLoop.Reset();
		Light board = new GameObject("Board").AddComponent<Light>();
		board.gameObject.AddComponent<LightBoard>();
		Light lamp = new GameObject("Lamp").AddComponent<Light>();
		lamp.intensity = 2;
		SimpleLight fader = lamp.gameObject.AddComponent<SimpleLight>();
		Recorder heard = new GameObject("Heard").AddComponent<Recorder>();
		// One frame first, so the components have started before the fades are called.
		PlayerLoop.Frame();
		fader.FadeOut(1, heard.gameObject, "Heard");
		PlayerLoop.Run(0.5f);
		// Halfway through a one-second fade from 2, the intensity is about 1, checked to one
		// decimal.
		Assert.Equal(1f, lamp.intensity, 1);
		fader.FadeIn(1, heard.gameObject, "Heard");     // the interrupted fade reports first
		Assert.Single(heard.got);
		PlayerLoop.Run(1.1f);
		// The fade-in ends back at the lamp's starting 2, and its own completion is the second
		// message.
		Assert.Equal(2f, lamp.intensity);
		Assert.Equal(2, heard.got.Count);
		// After about 1.6 s the board has ramped only a little, to between 2 and 2.5; four seconds
		// more bring it to 5.
		Assert.InRange(board.intensity, 2f, 2.5f);
		PlayerLoop.Run(4);
		Assert.Equal(5f, board.intensity);
	}

	static Touch Finger(TouchPhase phase, float x) {
		// Every finger sits at y = 100, so only the x positions differ between frames.
		return new Touch {phase = phase, position = new Vector2(x, 100)};
	}

	[Fact]
	public void TiltFollowsAccelerationAndTwoFingersTurnTheCamera() {
		PlayerLoop.Reset();
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
		camera.tag = "MainCamera";
		camera.gameObject.AddComponent<TouchControl>();
		Transform tilted = new GameObject("Tilted").AddComponent<Tilt>().transform;
		// The acceleration stays at x = 2 for the whole run, and the tilt is read after 5 s.
		Input.SetAcceleration(new Vector3(2, 0, 0));
		Input.SetTouches(Finger(TouchPhase.Began, 100), Finger(TouchPhase.Began, 200));
		PlayerLoop.Frame();
		// Both fingers move by the same -20 px, a two-finger drift with no pinch.
		Input.SetTouches(Finger(TouchPhase.Moved, 80), Finger(TouchPhase.Moved, 180));
		PlayerLoop.Frame();
		// An empty touch list ends the gesture, so the later frames do not turn the camera
		// further.
		Input.SetTouches();
		Assert.Equal(2f, camera.transform.rotation.eulerAngles.x, 3);    // a tenth of the 20 px drift
		PlayerLoop.Run(5);
		// Input is static, so the acceleration is cleared for later tests; the tilt it already
		// produced is what is asserted.
		Input.SetAcceleration(Vector3.zero);
		Assert.Equal(4f, tilted.localEulerAngles.y, 2);
	}

	[Fact]
	public void MoversPauseTimeAndStarsKeepTheirSchedules() {
		PlayerLoop.Reset();
		MoveTo mover = new GameObject("Mover").AddComponent<MoveTo>();
		mover.endPosition = new Vector3(10, 20, 30);
		mover.journey = new Vector3(0.5f, 1, 0);
		GameObject parent = new GameObject("Parent");
		MoveParentObject part = new GameObject("Part").AddComponent<MoveParentObject>();
		part.transform.parent = parent.transform;
		// This sets MoveParentObject's own position field, the world point the part's parent is
		// expected to bring it to.
		part.position = new Vector3(4, 0, 0);
		PauseController pause = new GameObject("Pause").AddComponent<PauseController>();
		StarRatingDisplay stars = new GameObject("Stars").AddComponent<StarRatingDisplay>();
		// Sockets are children added in order, so GetChild(0), (1) and (2) are socket_star01, 02
		// and 03.
		for(int i = 1; i <= 3; i++) new GameObject("socket_star0" + i).transform.parent = stars.transform;
		stars.starPrefab = GameObject.CreateAsset("Star");
		PlayerLoop.Frame();
		part.MoveIntoPosition(1);
		stars.ShowNumStars(2);
		// The pause begins straight after the stars and moves are started, so the next 0.3 s are
		// paused.
		pause.SetPaused(true);
		PlayerLoop.Run(0.3f);
		// During the pause the first star is already placed and the second is not yet.
		Assert.Equal(new[] {1, 0}, new[] {stars.transform.GetChild(0).childCount, stars.transform.GetChild(1).childCount});
		pause.SetPaused(false);
		PlayerLoop.Run(0.8f);
		// The pause controller's clock leaves out the 0.3 s spent paused, checked to two decimals.
		Assert.Equal(Time.timeSinceLevelLoad - 0.3f, pause.GetTimeSinceLevelLoad(), 2);
		// Each journey component scales the end position: 0.5 × 10, 1 × 20 and 0 × 30 give (5, 20,
		// 0).
		Assert.True(mover.transform.position == new Vector3(5, 20, 0));
		Assert.True(parent.transform.position == part.position);
		Transform second = stars.transform.GetChild(1);
		// The second star is expected at scale (2, 2, 1).
		Assert.True(second.GetChild(0).localScale == new Vector3(2, 2, 1));
		// Only two stars were asked for, so the third socket stays empty.
		Assert.Equal(0, stars.transform.GetChild(2).childCount);
	}

	[Fact]
	public void MakeTextureMonochromeTintsACopyOfTheTexture() {
		PlayerLoop.Reset();
		Texture2D art = new Texture2D(2, 1);
		art.SetPixels(new[] {new Color(0.8f, 0.8f, 0.8f, 1), new Color(0.5f, 0.5f, 0.5f, 0.5f)});
		MeshRenderer shape = new GameObject("Shape").AddComponent<MeshRenderer>();
		shape.material.mainTexture = art;
		shape.gameObject.AddComponent<MakeTextureMonochrome>().baseColor = new Color(1, 0.5f, 0, 1);
		PlayerLoop.Frame();
		Texture2D tinted = (Texture2D) shape.material.mainTexture;
		// The source texture is unchanged, so the tint went into a copy.
		Assert.Equal(0.8f, art.GetPixel(0, 0).r);
		// The brightest grey, 0.8, is lifted by 0.2 to 1, so its pixel becomes the base colour
		// itself: g = 0.5.
		Assert.Equal(0.5f, tinted.GetPixel(0, 0).g, 3);  // the brightest is lifted to 1
		Color dim = tinted.GetPixel(1, 0);
		// The dim pixel gets the same lift: 0.5 + 0.2 = 0.7, times the base (1, 0.5, 0) gives 0.7,
		// 0.35 and 0, and its alpha of 0.5 is kept.
		Assert.Equal(new[] {0.7f, 0.35f, 0, 0.5f}, new[] {dim.r, dim.g, dim.b, dim.a}, new Near());
	}

	/// <summary>
	/// This compares floats within 1e-4, since products like 0.7 × 0.5 are not exact in floating
	/// point.
	/// </summary>
	class Near : IEqualityComparer<float> {
		public bool Equals(float a, float b) { return Mathf.Abs(a - b) < 1e-4f; }
		/// <summary>
		/// A constant hash keeps any two near values consistent with Equals, leaving every decision
		/// to the tolerance.
		/// </summary>
		public int GetHashCode(float f) { return 0; }
	}

	[Fact]
	public void ClickedComponentsSendTheirMessagesEventsAndURL() {
		PlayerLoop.Reset();
		Recorder heard = new GameObject("Heard").AddComponent<Recorder>();
		ToggleButton toggle = new GameObject("Toggle").AddComponent<ToggleButton>();
		// Toggle and button sit under the recorder, and their messages are expected to reach it
		// there.
		toggle.transform.parent = heard.transform;
		toggle.selectedObject = new GameObject("On");
		toggle.unSelectedObject = new GameObject("Off");
		toggle.onClickMessage = "Heard";
		Button button = new GameObject("Button").AddComponent<Button>();
		button.transform.parent = heard.transform;
		button.onClickMessage = "Heard";
		button.gameObject.AddComponent<EventHelper>().eventName = "Clicked";
		ChallengeReward reward = new GameObject("Reward").AddComponent<ChallengeReward>();
		reward.newCoinsText = reward.gameObject.AddComponent<TextMesh>();
		SendMessageWhenClicked sender = new GameObject("Sender").AddComponent<SendMessageWhenClicked>();
		sender.destination = reward.gameObject;
		sender.method = "TestUpdateNewCoins";
		sender.argument = "7";
		pop popper = new GameObject("Popper").AddComponent<pop>();
		popper.popPrefab = GameObject.CreateAsset("Pop");
		Link link = new GameObject("Link").AddComponent<Link>();
		GameObject tracked = new GameObject("Tracked");
		tracked.SetActive(false);
		tracked.AddComponent<EventHelper>().eventName = "Shown";
		tracked.AddComponent<TriggerEvent>();
		tracked.AddComponent<Button_PlatformDependent>().showOnMobile = false;
		tracked.SetActive(true);    // Awake, with the fields set first as Unity sets them
		PlayerLoop.Frame();
		Assert.False(toggle.selectedObject.activeSelf);
		Assert.True(toggle.unSelectedObject.activeSelf);
		GameObject[] clicked = {toggle.gameObject, button.gameObject, sender.gameObject, popper.gameObject, link.gameObject};
		// The clicked objects are spaced 2 units apart on x, so each tap's ray hits only its own
		// collider.
		for(int i = 0; i < clicked.Length; i++) clicked[i].transform.position = new Vector3(2 * i, 0, 0);
		Clickable(clicked);
		foreach(GameObject o in clicked) Program.Tap(o);
		Assert.True(toggle.selectedObject.activeSelf && !toggle.unSelectedObject.activeSelf);
		// The toggle sends its new state (True); the button sends no argument.
		Assert.Equal(new[] {"HeardTrue", "Heard"}, heard.got);
		Assert.Equal("7", reward.newCoinsText.text);
		// The popper is expected to be destroyed once it has spawned Pop(Clone).
		Assert.True(popper == null);
		Assert.NotNull(GameObject.Find("Pop(Clone)"));
		Assert.StartsWith("https://itunes.apple.com/", Application.openedURLs[Application.openedURLs.Count - 1]);
		List<KeyValuePair<string, float>> events = GA.API.Design.events;
		// "Shown" comes from the tracked object's activation, "Clicked" from the later button tap.
		Assert.Equal(new[] {"Shown", "Clicked"}, new[] {events[events.Count - 2].Key, events[events.Count - 1].Key});
		Assert.NotNull(GameObject.Find("Tracked"));     // not a mobile build
	}

	[Fact]
	public void SoundsPoppingButtonsSocketsCoinsAndTheEmceesPokeCooldown() {
		PlayerLoop.Reset();
		// Preferences go to a temporary file, so the coin and poke saves stay out of the normal
		// store.
		PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), "component-tests-prefs.json");
		GameObject o = new GameObject("Audio");
		// The object is inactive while its sources are assigned, so Audio wakes with all fields
		// set.
		o.SetActive(false);
		Audio audio = o.AddComponent<Audio>();
		audio.vocals = o.AddComponent<AudioSource>();
		audio.effects = o.AddComponent<AudioSource>();
		// Both music slots share one source.
		audio.backgroundMusicA = audio.backgroundMusicB = o.AddComponent<AudioSource>();
		o.SetActive(true);
		AudioClip ding = new AudioClip {name = "ding", length = 0.3f};
		new GameObject("Ding").AddComponent<PlaySoundEffectOnAwake>().sound = ding;

		GameObject coin = GameObject.CreateAsset("Coin");
		// The coin is a trigger, and the kinematic hook added later overlaps it to collect it.
		coin.AddComponent<BoxCollider>().isTrigger = true;
		CoinScript script = coin.AddComponent<CoinScript>();
		script.grossMotionObject = coin;
		script.spawnAsset = new CharacterAsset {animation = new AnimationClip {name = "spawn", length = 1}};
		script.kachingAsset = new CharacterAsset {audio = new AudioClip {name = "kaching", length = 0.3f}, vocal = false};
		Socket socket = new GameObject("Socket").AddComponent<Socket>();
		socket.socketItemPrefab = coin;

		GameObject host = new GameObject("Dungee");
		Emcee emcee = host.AddComponent<Emcee>();
		Animator body = emcee.rootMotionAnimator = host.AddComponent<Animator>();
		emcee.mouthObject = host;
		emcee.pokeAsset = new CharacterAsset {audio = new AudioClip {name = "poke", length = 0.8f}};
		GameObject rig = new GameObject("Rig");
		rig.transform.parent = host.transform;
		host.transform.position = new Vector3(10, 0, 0);     // away from the hook, which would take the clicks
		rig.AddComponent<EmceeRig>();
		Clickable(rig);

		PlayerLoop.Frame();
		Assert.Same(ding, audio.effects.lastPlayed);
		socket.Reload();
		// The test expects a second reload to add nothing while an item is already in the socket.
		socket.Reload();
		Assert.Equal(1, socket.transform.childCount);
		Transform item = socket.transform.GetChild(0);
		Assert.True(item.GetComponent<Animation>().IsPlaying("spawn"));
		GameObject hook = new GameObject("Hook");
		hook.AddComponent<Rigidbody>().isKinematic = true;
		hook.AddComponent<BoxCollider>();
		// After 0.2 s the hook has collected the coin and its kaching has played on the effects
		// source.
		PlayerLoop.Run(0.2f);
		Assert.Equal("kaching", audio.effects.lastPlayed.name);
		PlayerLoop.Run(0.3f);
		// After a further 0.3 s, the length of kaching, the item is gone.
		Assert.True(item == null);

		int pokes = GA.API.Design.events.Count;
		bool[] poked = new bool[3];
		for(int i = 0; i < 3; i++) {
			Program.Tap(rig);       // at 0, 0.57 (cooling down) and 1.13 s
			poked[i] = body.GetBool("Poked");
			PlayerLoop.Run(0.5f);
		}
		// The middle tap falls inside the cooldown, so Poked stays false.
		Assert.Equal(new[] {true, false, true}, poked);
		// All three taps are logged as events, the refused one too.
		Assert.Equal(pokes + 3, GA.API.Design.events.Count);
		Assert.Equal("poke", audio.vocals.lastPlayed.name);

		Recorder heard = new GameObject("Heard").AddComponent<Recorder>();
		Button button = new GameObject("PopButton").AddComponent<Button>();
		button.transform.parent = heard.transform;
		button.transform.position = new Vector3(0, 5, 0);
		button.onClickMessage = "Heard";
		button.popPrefab = GameObject.CreateAsset("Pop");
		// The click plays a 0.2 s "press" with the ding sound before the message is handed on.
		button.clickAsset = new CharacterAsset {animation = new AnimationClip {name = "press", length = 0.2f}, audio = ding};
		button.gameObject.AddComponent<BoxCollider>();
		Program.Tap(button.gameObject);
		PlayerLoop.Run(0.5f);
		Assert.Equal(new[] {"Heard"}, heard.got);   // handed on after the click's sound
		// The pressed button destroys itself once it is done, as the popper does.
		Assert.True(button == null);
	}

	class HeldValue : SliderAction {
		public float value = 8.75f;
		public override float GetValue() { return value; }
		public override void SetValue(float val) { value = val; }
	}

	[Fact]
	public void SliderPlacesItsThumbWhereADragGivesItsValue() {
		PlayerLoop.Reset();
		GameObject track = new GameObject("Track");
		// The mesh spans -0.5 to 0.5, and a scale of 4 makes the track run from x = -2 to 2.
		track.transform.localScale = new Vector3(4, 1, 1);
		track.AddComponent<MeshFilter>().sharedMesh = new Mesh {vertices = new[] {new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f, 0)}};
		track.AddComponent<MeshRenderer>();
		Slider slider = new GameObject("Thumb").AddComponent<Slider>();     // 5 to 10, higher to the left
		slider.thumb = slider.gameObject;
		slider.background = track;
		HeldValue held = slider.gameObject.AddComponent<HeldValue>();
		Clickable(slider.gameObject);     // world 0,0 at screen 512,384
		PlayerLoop.Frame();
		// The value runs from 10 at the left to 5 at the right: (10 - 8.75) / 5 = 0.25 of the 4
		// units, and -2 + 1 = -1.
		Assert.Equal(-1f, slider.transform.position.x);     // 8.75 sits a quarter across
		// 32 px right of the centre lands at world x = 1; (1 + 2) / 4 = 0.75 across gives 10 -
		// 0.75 × 5 = 6.25.
		Program.Drag(slider.gameObject, new Vector3(512 + 32, 384, 0));
		Assert.Equal(6.25f, held.value);
		// 96 px lands at x = 3, beyond the track's end at 2.
		Program.Drag(slider.gameObject, new Vector3(512 + 96, 384, 0));     // past the end: ignored
		Assert.Equal(6.25f, held.value);
		// The thumb stays where the last accepted drag put it.
		Assert.Equal(1f, slider.transform.position.x);
	}

	[Fact]
	public void LangUtilitiesListsMethodsWithFullTypeNames() {
		// LangUtilities is looked up by name in Audio's assembly and its static GetMethods is
		// invoked with no target, taking a Type.
		object methods = typeof(Audio).Assembly.GetType("LangUtilities").GetMethod("GetMethods").Invoke(null, new object[] {typeof(SliderAction)});
		// Each entry has the form return type, name, then parameters with full type names in
		// parentheses.
		Assert.Contains("System.Void SetValue (System.Single val)", (List<string>) methods);
	}
}
