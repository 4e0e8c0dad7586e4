/*
 * Runs the under-sea matching play state. On activation it starts the cartridge, the music and the
 * pause button, then tells the game controller to begin; the controller's events then arrive
 * through the overrides below. While spawning is true, PausibleUpdate creates a moving object at a
 * random spawner every spawnInterval and gives it the controller's next candidate. Success and
 * failure callbacks send those objects to sockets gathered in OnRoundBegin, and spawning relies on
 * the spawners found there too, so a round must begin before either is used. Parameters such as
 * "ChallengeComplete" and "RoundsRemaining" carry state out to the application controller.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GA;

public class GameplayScript : MatchingGameView
{
	public GameObject floatingPrefab;
	public GameObject sinkingPrefab;
	public GameObject sinkingPrefab2;
	public GameObject awardPrefab;
	public GameObject InGameMenuPrefab;
	private InGameMenu inGameMenu;
    public AudioClip backgroundMusic;
	
	// The spawn interval in seconds
	private float spawnInterval = 1f;

	// The speed at which candidates move across the screen (in inches per second)
	private float candidateSpeed = 3f;

	/// <summary>
	/// Success sockets, sorted by index in OnRoundBegin so that the nth success goes to
	/// sockets[n-1].
	/// </summary>
	private List<Socket> sockets = new List<Socket>();

	// true if candidates should be spawned
	private bool spawning;

	/// <summary>
	/// Filled by each FailureSocket's own index, so the nth failure activates failureSockets[n-1].
	/// </summary>
	private FailureSocket[] failureSockets;
	
	private PauseButton pauseButton;

	/// <summary>
	/// Level time of the last spawn, compared against spawnInterval in PausibleUpdate.
	/// </summary>
	private float lastSpawnTime;

	private Score scoreDisplay;

	private GameplayCartridge cartridge;

	private Spawner[] spawners;

	/// <summary>
	/// Position of the previous spawner, used by NextSpawnLocation to avoid spawning twice in a row
	/// at one spot.
	/// </summary>
	private Vector3 lastSpawnLocation = Vector3.zero;

	protected override void Start()
	{
		base.Start();
		
		pauseButton = (PauseButton)FindObjectOfType(typeof(PauseButton));
		// The button stays disabled until OnActivate enables it.
		pauseButton.Disable();
		scoreDisplay = (Score)FindObjectOfType(typeof(Score));
	}

	protected override void SetDeactivationComplete()
	{
		GetCamera().FollowObject(null);
		GetCamera().SetDesiredPosition(CameraScript.Positions.MENU);
		base.SetDeactivationComplete();
	}

	// Start the scene
	protected override void OnActivate()
	{
		base.OnActivate();
		
		cartridge = SceneConfig.GetGameplayCartridge();
		if(cartridge != null)
		{
			cartridge.OnActivate();
		}
		
		if(IsPaused())
		{
			SetPaused(false);
		}
		
		Audio.GetInstance().PlayBackgroundMusic(backgroundMusic, true);
		
		GetCamera().SetDesiredPosition(CameraScript.Positions.MENU);

		pauseButton.Enable();

		GetGameController().Begin();
	}

	// End the scene
	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		
		if(cartridge != null)
		{
			cartridge.OnDeactivate();
		}
		
		pauseButton.Disable();
		// The abort flag is read before both challenge flags are reset, because the reset would
		// otherwise lose it.
		bool abortChallengeOnExit = GetBoolParameter("ChallengeAborted");
		SetParameter("ChallengeComplete", false);
		SetParameter("ChallengeAborted", false);
		// An aborted challenge tears the scene down with a fade, while a normal exit only lets the
		// remaining candidates clean up.
		if (abortChallengeOnExit)
			StartCoroutine(GameAborted());
		else
			StartCoroutine(ChillOutThenDeactivate());
	}

	private IEnumerator ChillOutThenDeactivate()
	{
		// Answered candidates left in the sockets play their clean-up clip and go.
		foreach(UnderSeaCandidate candidate in GetComponentsInChildren<UnderSeaCandidate>())
			candidate.CleanUp();
		// Gives the clean-up clips half a second before deactivation is reported complete.
		yield return new WaitForSeconds(0.5f);
		SetDeactivationComplete();
	}

	public override void OnPause()
	{
		if(!IsActive())
			return;

		pauseButton.Disable();
   		
		// The menu is built once per pause, and OnResume disposes it and clears the field so the
		// next pause builds a new one.
		if(inGameMenu == null)
		{
			GameObject inGameMenuObject = (GameObject)Instantiate(InGameMenuPrefab);
			inGameMenuObject.transform.parent = CameraScript.Instance.transform;
			// The prefab's world position and rotation are reused as local values under the
			// camera, so the menu keeps its place relative to the camera.
			inGameMenuObject.transform.localPosition = InGameMenuPrefab.transform.position;
			inGameMenuObject.transform.localRotation = InGameMenuPrefab.transform.rotation;
			inGameMenu = inGameMenuObject.GetComponent<InGameMenu>();
		}
		
		GetCamera().SetDesiredPosition(CameraScript.Positions.MENU);
	}

	public override void OnResume()
	{
		if(!IsActive())
			return;
		
       		pauseButton.Enable();
		
		if(inGameMenu != null)
		{
			inGameMenu.Dispose();
			inGameMenu = null;
		}
		GetCamera().SetDesiredPosition(CameraScript.Positions.MENU);
	}
	
	/// <summary>
	/// Always returns true, so PausibleUpdate's readiness check never stops it.
	/// </summary>
	public bool isSceneReady()
	{
		return true;
	}

	protected override void PausibleUpdate()
	{
		if (!IsActive() || !isSceneReady()) 
			return;

		// Example: with spawnInterval 1 and the last spawn at 10.0, the next spawn happens on the
		// first frame after 11.0 seconds of level time.
		if(spawning && GetTimeSinceLevelLoad() - lastSpawnTime > spawnInterval)
		{
			lastSpawnTime = GetTimeSinceLevelLoad();
			Spawner spawn = NextSpawnLocation();
			GameObject whatToSpawn = null;
			// Bubble spawners get the floating prefab, anchor spawners sinkingPrefab2 and
			// parachute spawners sinkingPrefab.
			switch(spawn.type)
			{
				case Spawner.TYPE.BUBBLE:
					whatToSpawn = floatingPrefab;
				break;

				case Spawner.TYPE.ANCHOR:
					whatToSpawn = sinkingPrefab2;
				break;

				case Spawner.TYPE.PARACHUTE:
					whatToSpawn = sinkingPrefab;
				break;
			}
			GameObject spawnedObject = Instantiate(whatToSpawn, spawn.transform.position, Quaternion.identity) as GameObject; 

			// Parenting under this object lets GetComponentsInChildren find the candidate again on
			// challenge completion and deactivation.
			spawnedObject.transform.parent = gameObject.transform;

			Candidate polyCandidate = GetMatchingGameController().GetNextCandidate();

			UnderSeaCandidate underSeaCandidate = spawnedObject.GetComponent<UnderSeaCandidate>();
			underSeaCandidate.SetCandidate(polyCandidate);
			// Speed varies by up to 20 percent either way; with candidateSpeed 3 it falls between
			// 2.4 and 3.6.
			underSeaCandidate.SetSpeed(candidateSpeed + UnityEngine.Random.Range(-candidateSpeed * 0.2f, candidateSpeed * 0.2f));
			// The challenge's secondary motion magnitude and period are each varied by up to 10
			// percent per candidate.
			underSeaCandidate.SetSecondaryMotion(GetMatchingGameController().GetCurrentChallenge().secondaryMotionType, GetMatchingGameController().GetCurrentChallenge().secondaryMotionMagnitude * UnityEngine.Random.Range(0.9f, 1.1f), GetMatchingGameController().GetCurrentChallenge().secondaryMotionPeriodSeconds * UnityEngine.Random.Range(0.9f, 1.1f));
			if(GetMatchingGameController().ShouldShowHint(polyCandidate))
			{
				underSeaCandidate.ShowHint();
			}
		}
	}
	
	public override void OnSuccessfulCandidate(int numSuccessful, Candidate candidate)
	{
		StartCoroutine(OnCandidateSelected(true, candidate));

		// The success count is 1-based. The third success goes to sockets[2], moved 0.1 along z.
		// Past the socket count, the candidate's own object is destroyed instead.
		if(numSuccessful <= sockets.Count)
		{	
			Vector3 position = sockets[numSuccessful - 1].transform.position;
			position.z = position.z + 0.1f; 
			GetUnderSeaCandidate(candidate).OnSuccess(position);
		}
		else
		{
			GameObject.Destroy(candidate.gameObject);
		}
	}
	
	public override void OnFailedCandidate(int numFailures, Candidate candidate)
	{
		StartCoroutine(OnCandidateSelected(false, candidate));

		// Failures beyond the number of failure sockets play no failure animation, and a count of
		// zero plays it without activating a socket.
		if(numFailures <= failureSockets.Length)
		{
   			GetUnderSeaCandidate(candidate).OnFailure();

			if(numFailures > 0)
				failureSockets[numFailures-1].Activate();
		}
	}

	public override void OnBonusCandidate(Candidate candidate)
	{
		// The coin is reparented to this object before its wrapper is destroyed, so it is not
		// destroyed along with the wrapper and can finish its effect.
		GameObject uwCandidate = GetUnderSeaCandidate(candidate).gameObject;
		GA.API.Design.NewEvent("Coin Grabbed", 1.0f);
        candidate.gameObject.GetComponent<CoinScript>().KaChingThenDie();
        candidate.gameObject.transform.parent = gameObject.transform;
		Destroy(uwCandidate);
	}
	
	private IEnumerator OnCandidateSelected(bool successful, Candidate candidate)
    {
		// Each wait lasts as long as the character's returned duration. The sidekick's
		// announcement therefore ends before the emcee reacts, and the sidekick acts sad only
		// after a wrong answer.
		yield return new WaitForSeconds( Sidekick.GetInstance().AnnounceSelection(candidate.gameObject.GetComponent<CandidateMetadata>().asset) );
        if (successful)
            yield return new WaitForSeconds(Emcee.GetInstance().Kudos());
        else
            yield return new WaitForSeconds(Emcee.GetInstance().WrongAnswer());
        if (!successful)
        {
            Sidekick.GetInstance().ActSad();
        }
     }

	public override void SetFailureCount(int numFailures)
	{}
	
	public override void OnChallengeBegin(ChallengeConfig challenge, int challengesRemaining)
	{
		Audio.GetInstance().SetBackgroundSpeed(challenge.backgroundAudioSpeed);
		
		SetParameter("ChallengesRemaining", challengesRemaining);
		
		// Challenge values replace the current ones only when positive. Zero or negative keeps the
		// values from OnRoundBegin or an earlier challenge.
		if(challenge.spawnInterval > 0)
			spawnInterval = challenge.spawnInterval;

		if(challenge.candidateSpeed > 0)
			candidateSpeed = challenge.candidateSpeed;

		spawning = true;

        GA.API.Design.NewEvent("Challenge begin", 1.0f);
	}

	public override void OnChallengeComplete(bool success, int challengesRemaining)
	{
		Emcee.GetInstance().IntroduceChallengeByName(null);	// Clear out the emcee text
		// Spawning stops first, then every candidate still under this object is told that the
		// challenge is complete.
		spawning = false;
		SetParameter("ChallengesRemaining", challengesRemaining);
		SetParameter("ChallengeComplete", success);

		UnderSeaCandidate[] existingCandidates = gameObject.GetComponentsInChildren<UnderSeaCandidate>();
		foreach(UnderSeaCandidate underSeaCandidate in existingCandidates)
		{
			underSeaCandidate.ChallengeComplete();
		}
        GA.API.Design.NewEvent("Challenge Complete", 1.0f);
    }

	public override void OnRoundBegin(RoundConfig round, int roundsRemaining)
	{
		SetParameter("RoundsRemaining", roundsRemaining);
		// Spawners and both socket sets are found again at every round begin, and the round's
		// interval and speed replace the current values unconditionally.
		spawners = FindObjectsOfType(typeof(Spawner)) as Spawner[];
		spawnInterval = round.spawnInterval;
		candidateSpeed = round.candidateSpeed;

		// Find success & failure sockets
		sockets.Clear();
		sockets.AddRange(FindObjectsOfType(typeof(Socket)) as Socket[]);
		sockets.Sort(delegate(Socket p1, Socket p2)
			{ return p1.index.CompareTo(p2.index); });

		FailureSocket[] failSockets = FindObjectsOfType(typeof(FailureSocket)) as FailureSocket[];
		failureSockets = new FailureSocket[failSockets.Length];
		foreach(FailureSocket ss in failSockets)
		{
			// Each FailureSocket index must be unique and lie in 0 to count-1 for every slot to be
			// filled.
			failureSockets[ss.index] = ss;
		}
	}

	public override void OnRoundComplete(bool success, int roundsRemaining)
	{
		SetParameter("RoundsRemaining", roundsRemaining);
		SetParameter("RoundComplete", true);
	}

	public override void OnQuestComplete(int questsRemaining)
	{
		Debug.Log("OnQuestComplete");
		SetParameter("QuestsRemaining", questsRemaining);
		SetParameter("QuestComplete", true);
	}
	
	public override void SetScore(int score, int multiplier)
	{
		// Unity's object truth test skips a missing or destroyed score display.
		if(scoreDisplay)
		{
			scoreDisplay.SetScore(score);
		}
	}

	public override GameObject GetAwardPrefab()
	{
		return awardPrefab;
	}
	
	/// <summary>
	/// Walks up from the candidate's object through its parents until one carries an
	/// UnderSeaCandidate. It returns null if none is found before reaching the hierarchy's root,
	/// which is not checked.
	/// </summary>
	private UnderSeaCandidate GetUnderSeaCandidate(Candidate c)
	{
		UnderSeaCandidate toReturn = null;
		GameObject parent = c.gameObject;
		while(parent.transform.parent != null)
		{
			toReturn = parent.GetComponent<UnderSeaCandidate>();
			if(toReturn != null)
				break;
			parent = parent.transform.parent.gameObject;
		}
		return toReturn;
	}

	/// <summary>
	/// Example: with spawners at A and B and the last spawn at A, every draw of A is rejected until
	/// B comes up.
	/// </summary>
	private Spawner NextSpawnLocation()
	{
		Spawner location;
		do
		{
			location = spawners[UnityEngine.Random.Range(0, spawners.Length)];
		} while(location.transform.position == lastSpawnLocation);
		lastSpawnLocation = location.transform.position;
		return location;
	}

	/// <summary>
	/// Stops spawning, closes the menu, clears the failure sockets and aborts every
	/// UnderSeaCandidate in the scene. It then sends both characters off and reports deactivation
	/// once the fade's returned duration has passed.
	/// </summary>
	private IEnumerator GameAborted() {
		spawning = false;
		if(inGameMenu != null)
		{
			inGameMenu.Dispose();
			inGameMenu = null;
		}
		foreach(FailureSocket s in failureSockets)
		{
			s.CleanUp();
		}
		foreach(UnderSeaCandidate candidate in FindObjectsOfType(typeof(UnderSeaCandidate)) as UnderSeaCandidate[])
		{
			candidate.Abort();
		}
		Emcee.GetInstance().ExitStage();
		Sidekick.GetInstance().ExitStage();
		yield return new WaitForSeconds(FadeToBlack(1.5f));
		SetDeactivationComplete();		
	}

	/// <summary>
	/// Returns the list itself, in the index order set by OnRoundBegin.
	/// </summary>
	public List<Socket> GetSuccessSockets()
	{
		return sockets;
	}
}
