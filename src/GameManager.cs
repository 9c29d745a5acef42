/*
 * Runs one level of a construction game. Awake reads saved progress and loadout choices from
 * PlayerPrefs, then turns on the vehicles, props and UI for the stage chosen by CurrentBridge (0
 * to 9). Update counts down the mission timer and calls Lose when it runs out, performs the
 * delayed reload queued by RestartLevel, and moves the camera between two markers before the stage
 * advances. Win adds a per-stage score, writes score and star keys to PlayerPrefs and shows the
 * win screen. ButtonWinNext stores the next ChosenLevel and reloads scene 1, which runs Awake
 * again with the new stage.
 */
using UnityEngine;
using UnityEngine.UI;



public class GameManager : MonoBehaviour
{

	private static GameManager _instance;
	/// <summary>
	/// On first access this searches the scene for a GameManager and caches it, so later reads skip
	/// the search. It returns null when the scene has none.
	/// </summary>
	public static GameManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<GameManager>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Reused each frame to split TimeMission into minutes and seconds for the two timer labels.
	/// </summary>
	System.TimeSpan timeSpan;

public GameObject TruckCanvas;
	public GameObject screenTruck;
	public GameObject Trucks;
	public GameObject[] Crane;
	public Material[] CraneMaterial;
	public Material[] trucsMaterials;

	public GameObject currentTruck;
	public GameObject truckStartPosition;
	public GameObject screenGame,screenPause,screenWin,screenLose,screenAds,Tutor1,Tutor2;

	public GameObject btnCrane, fullBridge;

	public GameObject[] Traktor;
	public GameObject traktorCanvas;
	public GameObject Rocs;
	public GameObject borders;
	public GameObject[] polosa;
	public GameObject[] beton;
	public GameObject cube;

	public GameObject btnCamera;

	public GameObject timerPadloc;
	public GameObject stonePadlock, creator1, creator2,parking;

	public Text missText,missionTimerText,missionTextTime;

	public Text RewardText;
	public Text rockCount;
	/// <summary>
	/// numTruck, numCrane, numTractor and numBeton are indices into trucsMaterials, Crane, Traktor
	/// and beton, read from PlayerPrefs by LoadPlayerData. Each must be within its array's length.
	/// </summary>
	public int CurrentBridge,CurrentLevel,numTruck,numCrane, numTractor,numBeton;

	public bool isTruck;
	 public bool isNextMissions;
	public bool isRestart;
	/// <summary>
	/// Counts scaled seconds after RestartLevel sets isRestart. When it reaches 2, Update reloads
	/// scene 1.
	/// </summary>
	float timerRestart = 0;
	public bool isTimer = false;

	public int currentScore;

	public int booster1;
	public int booster2;
	/// <summary>
	/// While true, Update holds TimeMission at 420 and only refreshes the labels instead of
	/// counting down.
	/// </summary>
	public bool isBooster;

	public float TimeMission;
	public GameState gameState = GameState.Play;

	public GameObject Richag;
	public GameObject scladPoint,buildPosition;

	public GameObject[] cargo;
	public GameObject cellsGroup;
	public GameObject firstPol;


	public enum GameState
	{
		Play,
		Pause,
		Win,
		Lose
	}
	/// <summary>
	/// LoadPlayerData must run first, because every branch below reads CurrentBridge and the
	/// vehicle indices that it loads.
	/// </summary>
	private void Awake()
	{
		LoadPlayerData();
		Debug.Log ("CurrentBRIDGE " + CurrentBridge);
		// Stages wrap after 9. ButtonWinNext saves ChosenLevel 10 after stage 9, and that value
		// arrives here as 0.
		if (CurrentBridge > 9) CurrentBridge = 0;
		if (CurrentBridge == 0) {
			creator1.SetActive (false);
			creator2.SetActive (false);
			gameObject.GetComponent<LevelGenerator> ().enabled = false;
			isTruck = true;
			isTimer = false;
			cube.SetActive (false);
			missText.text = "CLEAR THE TERRAIN";
			Traktor [numTractor].SetActive (true);
			Trucks.SetActive (false);
			Rocs.SetActive (true);
			Richag.SetActive (true);
			timerPadloc.SetActive (false);
			stonePadlock.SetActive (true);
			// Stage 0 gets 90 seconds, or 100 with booster1. booster2 keeps 90 but sets isBooster,
			// which freezes the display at 420. The countdown in Update only runs while isTimer is
			// true, and this stage sets it to false.
			TimeMission = 90;
			if (booster1 == 1) {
				TimeMission = 100;
			}
			if (booster2 == 1) {
				TimeMission = 90;
				isBooster = true;
			}
		} else if (CurrentBridge == 1) {
			creator1.SetActive (false);
			creator2.SetActive (false);
			gameObject.GetComponent<LevelGenerator> ().enabled = false;
			isTruck = true;
			isTimer = false;
			Trucks.SetActive (false);
			Traktor [numTractor].SetActive (false);
			Crane [numCrane].SetActive (false);
			Rocs.SetActive (false);
			beton [numBeton].SetActive (true);
			// Stage 1 shows the selected concrete object and places it at the warehouse point.
			beton [numBeton].transform.position = scladPoint.transform.position;
			missText.text = "GO TO THE POINT";
			stonePadlock.SetActive (false);
			timerPadloc.SetActive (false);
		} else if (CurrentBridge == 2) {
			creator1.SetActive (false);
			creator2.SetActive (false);
			gameObject.GetComponent<LevelGenerator> ().enabled = false;
			isTruck = true;
			isTimer = false;
			Trucks.SetActive (false);
			Traktor [numTractor].SetActive (false);
			Crane [numCrane].SetActive (false);
			Rocs.SetActive (false);

			beton [numBeton].SetActive (true);
			// Stage 2 copies the cube's position and rotation onto the concrete object, then hides
			// the cube.
			beton [numBeton].transform.position = cube.transform.position;
			beton [numBeton].transform.rotation = cube.transform.rotation;
			
					missText.text = "TAKE THE TERRAIN";
			firstPol.SetActive (true);
			cube.SetActive (false);
			stonePadlock.SetActive (false);
			timerPadloc.SetActive (false);


		} else if (CurrentBridge == 3) {
			cargo [0].SetActive (true);
			creator1.SetActive (false);
			creator2.SetActive (false);
			gameObject.GetComponent<LevelGenerator> ().enabled = false;
			isTruck = true;
			isTimer = false;
			Trucks.SetActive (true);
			Traktor [numTractor].SetActive (false);
			Crane [numCrane].SetActive (false);
			Rocs.SetActive (false);
			beton [numBeton].SetActive (false);
			Trucks.transform.position = scladPoint.transform.position;
			missText.text = "GO TO THE POINT";
			parking.SetActive (true);
			cube.SetActive (true);
			stonePadlock.SetActive (false);
			timerPadloc.SetActive (false);

		} else if (CurrentBridge == 4) {
	
			// Stage 4 resets constructionLevel to 0 and saves it before YouCrane switches the UI
			// to crane mode.
			constructionLevel = 0;
			PlayerPrefs.SetInt ("constructionLevel", constructionLevel);
			YouCrane ();
			Crane [numCrane].SetActive (true);

			Trucks.SetActive (false);
			Traktor [numTractor].SetActive (false);
			beton [numBeton].SetActive (false);
			Rocs.SetActive (false);
			cube.SetActive (false);
			parking.SetActive (true);
			stonePadlock.SetActive (false);
			timerPadloc.SetActive (false);
		} else if (CurrentBridge == 5) {
			YouTruck ();
			cube.transform.position = scladPoint.transform.position;
			Trucks.transform.position = buildPosition.transform.position;

			missText.text = "GO TO THE POINT";
			// Stages 5, 7 and 9 differ mainly in this tag ("Load", "Cell", "Zoo"). LoadGruz later
			// replaces it with "Truck".
			Trucks.tag = "Load";
			stonePadlock.SetActive (false);
			timerPadloc.SetActive (false);
			parking.SetActive (true);
		} else if (CurrentBridge == 6) {

	
			// A missing "first" key also reads as 0. Win writes 0 to it, so after any win this
			// stage starts at constructionLevel 1, and that value is not saved here.
			if (PlayerPrefs.GetInt ("first") == 0) {
				constructionLevel = 1;
			}
			YouCrane ();
			Crane [numCrane].SetActive (true);

			Trucks.SetActive (false);
			Traktor [numTractor].SetActive (false);
			beton [numBeton].SetActive (false);
			Rocs.SetActive (false);
			cube.SetActive (false);
			stonePadlock.SetActive (false);
			timerPadloc.SetActive (false);
			parking.SetActive (true);
		} else if (CurrentBridge == 7) {
			YouTruck ();
			cube.transform.position = scladPoint.transform.position;
			Trucks.transform.position = buildPosition.transform.position;
			missText.text = "GO TO THE POINT";
			Trucks.tag = "Cell";
			stonePadlock.SetActive (false);
			timerPadloc.SetActive (false);
			parking.SetActive (true);
		} else if (CurrentBridge == 8) {
			
			constructionLevel = 4;
			PlayerPrefs.SetInt("constructionLevel",constructionLevel);
			YouCrane ();
			Crane [numCrane].SetActive (true);

			Trucks.SetActive (false);
			Traktor [numTractor].SetActive (false);
			beton [numBeton].SetActive (false);
			Rocs.SetActive (false);
			cube.SetActive (false);
			stonePadlock.SetActive (false);
			timerPadloc.SetActive (false);
			parking.SetActive (true);
		}
		else if (CurrentBridge == 9) {
			GameObject.FindObjectOfType<LevelGenerator> ().enabled = false;
			YouTruck ();
			cube.transform.position = scladPoint.transform.position;
			Trucks.transform.position = buildPosition.transform.position;
			missText.text = "GO TO THE POINT";
			Trucks.tag = "Zoo";
			stonePadlock.SetActive (false);
			timerPadloc.SetActive (false);
			parking.SetActive (true);
			cellsGroup.SetActive (true);
			creator1.SetActive (false);
			creator2.SetActive (false);
		}
		// The padlock stays hidden whichever branch ran, including when CurrentBridge matched none
		// of them.
		timerPadloc.SetActive (false);
	}
	void Start()
	{
		// Clears the star count and enters Play, which also sets Time.timeScale to 1.
		playerInfo.Star = 0;
		ChangeState ("Play");
	}
	/// <summary>
	/// i must be a valid index into cargo. The cube moves to the build position and the mission
	/// text changes to delivery.
	/// </summary>
	public void LoadGruz(int i)
	{
		cube.transform.position = buildPosition.transform.position;
		cargo [i].SetActive (true);

		missText.text = "DELIVER MATERIALS";
		Trucks.tag = "Truck";
	}
	void Update()
	{
		// The delay uses scaled time. RestartLevel sets timeScale to 1 first, so the two seconds
		// do elapse.
		if (isRestart) 
		{
			timerRestart += Time.deltaTime;
			if (timerRestart >= 2) 
			{	

				Application.LoadLevel (1);
				timerRestart = 0;
				isRestart = false;
			}
		}
		// The camera moves over 10 seconds with t = timerCamera / 10, so at 5 seconds it is
		// halfway. At the end CurrentBridge and constructionLevel each go up by one and Win runs
		// again. After stage 9 that second call sees CurrentBridge 10 and takes the scoring
		// branch, adding 300.
		if (isMoveCamera) {
			timerCamera += Time.deltaTime;
			if (timerCamera >= 10) {
				timerCamera = 0;
				isMoveCamera = false;
				CurrentBridge++;
				constructionLevel++;
				PlayerPrefs.SetInt ("constructionLevel", constructionLevel);
				Win ();
			} else {
				mainCamera.transform.position = Vector3.Lerp (startPositionCamera.transform.position, endPositionCamera.transform.position,timerCamera/10);
			}
		}
		if(gameState == GameState.Play)
		{
			// While playing, Score is kept from going below -1.
			if (playerInfo.Score <= -1) {
				playerInfo.Score = -1;
			}
		}
		// Example: TimeMission 75.4 becomes TimeSpan 1 min 15 s, shown as "01:15". On reaching
		// zero it is reset to 420 before Lose. Lose sets timeScale to 0, which makes deltaTime 0,
		// so without the reset the check would call Lose again on every frame.
		if (!isBooster) {
			if (isTimer) {
				TimeMission -= Time.deltaTime;

				timeSpan = System.TimeSpan.FromSeconds (TimeMission);
				missionTimerText.text = string.Format ("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
				missionTextTime.text = string.Format ("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
				if (TimeMission <= 0) {
					TimeMission = 420f;
					Lose ();
				}
			}
		} else {
			// With a booster the labels show 07:00 each frame and TimeMission never decreases.
			if (isBooster && isTimer) {
				TimeMission = 420f;
				timeSpan = System.TimeSpan.FromSeconds (TimeMission);
				missionTimerText.text = string.Format ("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
				missionTextTime.text = string.Format ("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
			}
		}
	}
	/// <summary>
	/// Maps a state name to GameState. Only Play and Pause change Time.timeScale. An unknown name
	/// logs a warning and leaves gameState unchanged.
	/// </summary>
	public void ChangeState(string state)
	{
		Debug.Log("Switch game state to " + state);
		switch (state)
		{
		case "Play":
			gameState = GameState.Play;
			Time.timeScale = 1;

			break;
		case "Pause":
			gameState = GameState.Pause;
			Time.timeScale = 0;
			break;
		case "Win":
			gameState = GameState.Win;
			break;
		case "Lose":
			gameState = GameState.Lose;
			break;
		default:
			Debug.LogWarning("STATE NOT FOUND!");
			break;
		}
	}
	/// <summary>
	/// Reloads scene 1 at once, unlike RestartLevel, which waits two seconds.
	/// </summary>
	public void LevelRestart()
	{
		Application.LoadLevel(1);
		Time.timeScale = 1;
	}
	/// <summary>
	/// Switches to crane control by hiding the truck, its canvas and the cube. It parks the truck
	/// at truckStartPosition and shows the first tutorial.
	/// </summary>
	public void YouCrane()
	{
		screenGame.SetActive (true);
		screenTruck.SetActive (false);
		Trucks.SetActive (false);
		cube.SetActive (false);
		TruckCanvas.SetActive (false);
		Trucks.transform.position = truckStartPosition.transform.position;
		isTruck = false;
		Tutor1.SetActive(true);
	}
	public void YouTruck()
	{
		screenGame.SetActive (false);
		screenTruck.SetActive (true);
		Trucks.SetActive (true);
		TruckCanvas.SetActive (true);
		isTruck = true;
	}
	/// <summary>
	/// LoadMenu and LoadMenulLevel differ only in the param_level value (0 or 1) saved before scene
	/// 0 loads. timeScale is restored because pause and result screens leave it at 0.
	/// </summary>
	public void LoadMenu()
	{
		PlayerPrefs.SetInt("param_level",0);
		Time.timeScale = 1;
		Application.LoadLevel(0);


	}
	public void LoadMenulLevel()
	{
		PlayerPrefs.SetInt("param_level",1);
		Time.timeScale = 1;
		Application.LoadLevel(0);


	}
	/// <summary>
	/// Deleting the booster keys means the next load reads them as 0, so a booster covers one
	/// attempt only.
	/// </summary>
	public void Lose()
	{
		GBNHZshow.Instance.Show("win");
		PlayerPrefs.DeleteKey ("booster1");
		PlayerPrefs.DeleteKey ("booster2");
		Time.timeScale = 0;
		Debug.Log("Lose");
		LANRIDORFlurry.Instance.pSetEventStr("Lose");
		screenGame.SetActive(false);
		screenLose.SetActive(true);
		TruckCanvas.SetActive(false);
	}
	public GameObject mainCamera;
	public bool isMoveCamera;
	public GameObject startPositionCamera;
	public GameObject endPositionCamera;
	public int firstStart;
	/// <summary>
	/// Seconds since CameraMover started the camera move. It is reset to 0 when the move ends.
	/// </summary>
	float timerCamera= 0;
	public void CameraMover()
	{
		screenGame.SetActive (false);
		Trucks.SetActive (false);
		mainCamera.SetActive (true);
		isMoveCamera = true;
	}

	/// <summary>
	/// On stage 9 the result is deferred: the camera move runs first and calls Win again when it
	/// finishes.
	/// </summary>
	public void Win()
	{


		if (CurrentBridge == 9) {
			CameraMover ();
		} else {
			

			PlayerPrefs.SetInt ("first", 0);
			PlayerPrefs.DeleteKey ("booster1");
			PlayerPrefs.DeleteKey ("booster2");

			gameState = GameState.Win;

			screenGame.SetActive (false);
			Time.timeScale = 1;
			// Fixed score per stage. For example, stage 6 adds 500 to the running Score, and
			// currentScore holds just this level's amount for the reward text.
			if (CurrentBridge <= 1) {
				playerInfo.Score += 100;
				currentScore = 100;
			} else if (CurrentBridge == 2) {
				playerInfo.Score += 200;
				currentScore = 200;
			} else if (CurrentBridge == 3) {
				playerInfo.Score += 100;
				currentScore = 100;
			} else if (CurrentBridge == 4 || CurrentBridge == 5) {
				playerInfo.Score += 300;
				currentScore = 300;
			} else if (CurrentBridge == 6) {
		
				playerInfo.Score += 500;
				currentScore = 500;
			} else if (CurrentBridge == 7) {
				playerInfo.Score += 300;
				currentScore = 300;
			} else if (CurrentBridge == 8) {
				playerInfo.Score += 400;
				currentScore = 400;
			} else if (CurrentBridge == 9) {
				playerInfo.Score += 300;
				currentScore = 300;
			} else if (CurrentBridge == 10) {
				playerInfo.Score += 300;
				currentScore = 300;
			}

			GBNHZshow.Instance.Show ("win");
			RewardText.text = "LEVEL SCORE:         " + currentScore.ToString ();

			// The key includes the stage, e.g. "BestScore3", and stores the cumulative Score
			// rather than currentScore.
			PlayerPrefs.SetInt ("BestScore" + Instance.CurrentBridge.ToString (), playerInfo.Score);
		
			PlayerPrefs.SetInt ("LevelEnded" + playerInfo.diff, CurrentBridge);
			// Stars depend on the cumulative Score: above 5000 gives 3; 3001 to 5000 gives 2 only
			// when fewer are stored; anything else writes 1. The key joins stage and difficulty,
			// so stage 2 at diff 1 uses "lvl21".
			if (playerInfo.Score > 5000) {
				PlayerPrefs.SetInt ("lvl" + CurrentBridge + playerInfo.diff, 3);
			} else if (playerInfo.Score <= 5000 && playerInfo.Score > 3000) {
				if (PlayerPrefs.GetInt ("lvl" + CurrentBridge + playerInfo.diff) < 2) {
					PlayerPrefs.SetInt ("lvl" + CurrentBridge + playerInfo.diff, 2);

				}
			} else {
				PlayerPrefs.SetInt ("lvl" + CurrentBridge + playerInfo.diff, 1);
			}
				
			PlayerPrefs.SetInt ("Score", playerInfo.Score);
			screenWin.SetActive (true);


			// Freezes gameplay while the win screen is shown. ButtonWinNext restores timeScale.
			Time.timeScale = 0;
		}
	}
	/// <summary>
	/// ChosenLevel is always set to CurrentBridge + 1. isNextMissions becomes 1 from stage 4 on, so
	/// stage 3 saves ChosenLevel 4 with isNextMissions 0. Save flushes the keys before scene 1
	/// reloads and reads them in Awake.
	/// </summary>
	public void ButtonWinNext()
	{
		Time.timeScale = 1;
		if (CurrentBridge < 4) {
			PlayerPrefs.SetInt ("ChosenLevel", CurrentBridge + 1);
			PlayerPrefs.SetInt ("isNextMissions",0);
		} else {
			PlayerPrefs.SetInt ("isNextMissions", 1);
			PlayerPrefs.SetInt ("ChosenLevel", CurrentBridge + 1);
		}
		if (CurrentBridge > 9) {
			PlayerPrefs.SetInt ("ChosenLevel", 0);
			PlayerPrefs.SetInt ("isNextMissions", 0);
		}
		PlayerPrefs.Save ();
		Application.LoadLevel (1);
	}
	/// <summary>
	/// Resumes play. The truck UI comes back only in truck mode, matching what PausePressed hid.
	/// </summary>
	public void ButtonStartPressed()
	{
		gameState =GameState.Play;
		Time.timeScale = 1;
		if (isTruck) {
			screenTruck.SetActive (true);
			TruckCanvas.SetActive (true);
		}
		screenPause.SetActive (false);
	}
	public void PausePressed()
	{
		
		GBNHZshow.Instance.Show("pause");
		if(isTruck)
			TruckCanvas.SetActive(false);
		gameState  =GameState.Pause;
		Time.timeScale = 0;
	}
	/// <summary>
	/// Only queues the restart. Update performs the reload after two seconds.
	/// </summary>
	public void RestartLevel()
	{
		Time.timeScale = 1;
		isRestart = true;
		GBNHZshow.Instance.Show("missiontrigger2");
	}
	public void ButtonBackToMenu()
	{
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}
	/// <summary>
	/// CurrentBridge above 15 picks the second tutorial panel; any other value picks the first.
	/// </summary>
	public void Tutor()
	{
		if (CurrentBridge > 15)
		{
			Tutor2.SetActive(true);
		}
		else
		{
			Tutor1.SetActive(true);
		}
	}
	#region SaveLoad region
	public int constructionLevel;
	/// <summary>
	/// Reads progress and loadout into fields. A constructionLevel above 5 is reset to 0 and saved.
	/// The truck's material is chosen by numTruck. Fields of playerInfo are overwritten only when
	/// their keys exist, and diff selects which LevelEnded key is read.
	/// </summary>
	void LoadPlayerData()
	{
		constructionLevel = PlayerPrefs.GetInt ("constructionLevel", 0);
		if (constructionLevel > 5) {
			PlayerPrefs.SetInt ("constructionLevel", 0);
			constructionLevel = PlayerPrefs.GetInt ("constructionLevel", 0);
		}
		booster1 = PlayerPrefs.GetInt ("booster1", 0);
		booster2 = PlayerPrefs.GetInt ("booster2", 0);

		if (PlayerPrefs.GetInt("isNextMissions",0) == 1) {
			isNextMissions = true;
		}
		numTruck = PlayerPrefs.GetInt ("carId", 0);
		numCrane = PlayerPrefs.GetInt ("craneId", 0);
		numTractor = PlayerPrefs.GetInt ("tractorId", 0);
		numBeton = PlayerPrefs.GetInt ("betonId", 0);

		CurrentBridge = PlayerPrefs.GetInt("ChosenLevel",0);


		Trucks.GetComponent<MeshRenderer> ().material = trucsMaterials [numTruck];

		if (PlayerPrefs.HasKey("LevelCurrent"))
			playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
		playerInfo.diff = PlayerPrefs.GetInt ("Diff", 0);
		if (PlayerPrefs.HasKey("LevelEnded" + playerInfo.diff))
			playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded" + playerInfo.diff);
		if (PlayerPrefs.HasKey ("Score"))
			playerInfo.Score = PlayerPrefs.GetInt ("Score");	

	}
	/// <summary>
	/// Writes progress back and calls Save so the keys are flushed to storage.
	/// </summary>
	void SavePlayerData()

	{
		PlayerPrefs.SetInt ("constructionLevel", constructionLevel);
		PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
		PlayerPrefs.SetInt("LevelEnded"+ playerInfo.diff, playerInfo.LevelEnded);
		PlayerPrefs.SetInt("Score", playerInfo.Score);
		PlayerPrefs.Save();
	}
	#endregion
	#region StarManager region


	/// <summary>
	/// Reads stars under "lvl" plus the stage number, returning 0 when the key is absent.
	/// </summary>
	int GetLevelStar()
	{
		int stars = 0;
		string saveIndex = "lvl" + CurrentBridge.ToString();
		if (PlayerPrefs.HasKey(saveIndex))
			stars = PlayerPrefs.GetInt(saveIndex);
		return stars;
	}
	/// <summary>
	/// Stores stars only when the key is new or the new count is higher, so the saved value never
	/// decreases.
	/// </summary>
	void SetLevelStar(int stars)
	{
		int previousStars = 0;
		string saveIndex = "lvl" + CurrentBridge.ToString();
		if (PlayerPrefs.HasKey(saveIndex))
		{
			previousStars = PlayerPrefs.GetInt(saveIndex);
			if (previousStars < stars)
			{
				PlayerPrefs.SetInt(saveIndex, stars);
				Debug.Log("saved stars: ");
				Debug.Log(stars);
			}
		}
		else
		{
			PlayerPrefs.SetInt(saveIndex, stars);
			Debug.Log("saved stars: ");
			Debug.Log(stars);
		}
	}
	#endregion
	public Sprite[] star;
	/// <summary>
	/// Serializable so playerInfo can be shown and edited as a field. LevelMax and Star are not
	/// read from or written to PlayerPrefs by the load and save methods.
	/// </summary>
	[System.Serializable]
	public struct PlayerData
	{
		public int LevelCurrent;
		public int LevelEnded;
		public int LevelMax;
		public int Score;
		public int diff;
		public int Star;
	}
	public PlayerData playerInfo;
	public GameObject nextStageWindow;
}
