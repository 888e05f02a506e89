/*
 * Runs a game session. Start copies audio, character and skybox assets from the property
 * singletons and then calls Restart. Restart reads the player's preferences, starts the music,
 * resets the other controllers and spawns the character model. Update turns the static pause flag
 * into Time.timeScale, refreshes the score text and drives the three-second resume countdown. Game
 * over leads to a delayed death screen through Pause, which also sends interstitial and banner
 * messages to the "Ads" object; calculateur carries the game-over flag and counter between those
 * calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public static class calculateur {

	// Variable et methode calcul publicitaire
	public static bool fromGO;
	/// <summary>
	/// Counts game-over pauses; an interstitial is sent on every second one.
	/// </summary>
	public static int nombre = 0;
	
}


public class GameController : MonoBehaviour {
	public enum GameMode
	{
		Survival = 1,
		Normal = 0
	};
	
	public GameMode Mode { get; private set; }
	
	public static float StartTime { get; private set; }
	
	public static bool IsTutorial = true;
	private static int levelMaintain = 1;
	public float timeScale;
	public GUIText scoreText;
	public GUIText multiplierText;
	public GUIText bottlesText;
	
	public static GameController Instance;
	
	public AudioClip sceneMusicNormal;
	public AudioClip sceneMusicSurvival;
	
	// script publicitaire
	public GameObject Ads;
	private GameObject currentCharacter;
	
	[HideInInspector] public GameObject saveCharacterString;
	private Vector3 savePersonCameraPosition;
	
	
	public Material normalSkybox;
	public Material survivalSkybox;
	
	public GameObject TheFatDragonAnimation;
	public GameObject HoverBoardAnimation;
	public GameObject StolenCapeAnimation;
	public GameObject UFOFromPlutoAnimation;
	public GameObject RoosterAnimation;
	
	
	public GUITexture countdownTexture;
	
	private DateTime startTime; 
	private TimeSpan deltaTime;
	
	private bool isResuming;
	public int avantIntersti = 1; 
	
	void Awake()
	{
		Instance = this;
		
		// Mode is read here and again in Restart, so a changed GameMode preference takes effect on
		// each restart.
		Mode = (GameMode)PlayerPrefs.GetInt("GameMode", (int)GameMode.Normal);
		Ads = GameObject.Find("Ads");
	}
	
	// Use this for initialization
	void Start () 
	{
		scoreText.material.color = Color.white;
		multiplierText.material.color = Color.white;
		bottlesText.material.color = Color.black;
		
		sceneMusicNormal = SoundsProperties.Instance.sceneMusicNormal;
		sceneMusicSurvival = SoundsProperties.Instance.sceneMusicSurvival;
		
		AudioController.Instance.ButtonsSound = SoundsProperties.Instance.buttonsSound;
		
		TheFatDragonAnimation = CharactersProperties.Instance.TheFatDragonAnimation;
		HoverBoardAnimation = CharactersProperties.Instance.HoverBoardAnimation;
		StolenCapeAnimation = CharactersProperties.Instance.StolenCapeAnimation;
		UFOFromPlutoAnimation = CharactersProperties.Instance.UFOFromPlutoAnimation;
		RoosterAnimation = CharactersProperties.Instance.RoosterAnimation;
		
		normalSkybox = SkyboxesProperties.Instance.normalSkybox;
		// The inspector skybox is kept when the properties object has no survival skybox.
		if (SkyboxesProperties.Instance.survivalSkybox != null)
			survivalSkybox = SkyboxesProperties.Instance.survivalSkybox;
		
		// Restart runs last so that every asset it uses has already been copied.
		Restart();
	}
	
	public void Restart()
	{
	
		Ads.SendMessage("destroyBanner", SendMessageOptions.DontRequireReceiver);
		
		IsTutorial = PlayerPrefs.GetInt("Tutorial", 1) == 1;
		Mode = (GameMode)PlayerPrefs.GetInt("GameMode", (int)GameMode.Normal);
		// Session start in scaled game time.
		StartTime = Time.time;
		
		AudioController.PlayMusic(Mode == GameMode.Normal ? sceneMusicNormal : sceneMusicSurvival);
		
		bool camera = PlayerPrefs.GetInt("Camera", 0) == 1;
		
		PersonController.PersonView = (camera ? PersonController.ViewType.FirstPerson : PersonController.ViewType.ThirdPerson);
		
		UIController.Instance.SetUiType(UIController.UIType.InGame);
	
		RenderSettings.skybox = Mode == GameMode.Normal ? normalSkybox : survivalSkybox;
		
		// The pool is reset before BuildingsController, which takes its buildings from the pool.
		ObjectsPool.Instance.Restart();
		PersonController.Instance.gameObject.SetActiveRecursively(true);
		PersonController.Instance.Restart();
		ObstaclesController.Instance.Restart();
		BuildingsController.Instance.Restart();
		TerrainController.Instance.Restart();
		StatsController.Instance.ResetCurrentGameStats();
		
		// Captured before the wormhole-style spawn below, which restores the camera to this saved
		// position.
		savePersonCameraPosition = PersonController.Instance.personCamera.transform.localPosition;
		// StolenCape is spawned first and then replaced by the vehicle's model; any vehicle not
		// listed in the switch keeps StolenCape and gets an empty vehicle name.
		ChangeCharacterOnScene(StolenCapeAnimation, true);
		
		string vehicle = string.Empty;
		switch (PersonController.Vehicle)
		{
		case PersonController.PlayerVehicle.TheFatDragon: 
			ChangeCharacterOnScene(TheFatDragonAnimation, true);
			vehicle = "TheFatDragon";
			break;
		case PersonController.PlayerVehicle.HoverBoard:
			ChangeCharacterOnScene(HoverBoardAnimation, true);
			vehicle = "HoverBoard";
			break;
		case PersonController.PlayerVehicle.StolenCape:
			ChangeCharacterOnScene(StolenCapeAnimation, true);
			vehicle = "StolenCape";
			break;
		case PersonController.PlayerVehicle.UFOFromPluto:
			ChangeCharacterOnScene(UFOFromPlutoAnimation, true);
			vehicle = "UFOFromPluto";
			break;
		}
		
		Dictionary<string, string> cartestat = new Dictionary<string, string>();
		
		cartestat.Add("GameMode", Mode == GameMode.Normal ? "Normal" : "Survival");
		cartestat.Add("IsTutorial", IsTutorial ? "Yes" : "No");
		cartestat.Add("PersonView", PersonController.PersonView == PersonController.ViewType.FirstPerson ? "FirstPerson" : "ThirdPerson");
		cartestat.Add("Vehicle", vehicle);
	}
	
	
	public static Camera ActiveCamera
	{
		get
		{
			if (PersonController.PersonView == PersonController.ViewType.FirstPerson)
			{
				return PersonController.Instance.personCamera;
			}
			else if (PersonController.PersonView == PersonController.ViewType.ThirdPerson)
			{
				return PersonController.Instance.followingCamera;
			}
			
			// Null for any view type other than FirstPerson or ThirdPerson.
			return null;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// Running the countdown first lets an unpause take effect in the timeScale line of the
		// same frame.
		CountDown();
		
		// Pausing only zeroes timeScale, so scaled timers and physics stop while Update and OnGUI
		// keep running.
		Time.timeScale = IsPaused ? 0 : timeScale;

		
		if (Input.GetKeyDown(KeyCode.Q))
		{
			// Debug.Break pauses the editor; Q acts as a break key while the game runs in the
			// editor.
			UnityEngine.Debug.Break();
		}		
		
		
		// N0 adds group separators and no decimals; 12345 becomes "12,345" in cultures that group
		// with commas.
		scoreText.text =  String.Format("{0:N0}", StatsController.Instance.Score);	
		multiplierText.text =  String.Format("{0:N0}x", StatsController.Instance.Multiplier);
		bottlesText.text =  String.Format("{0}", StatsController.Instance.BottlesCount);
		
		// In Normal mode the flag is forced true every frame, so nothing else can clear it for
		// longer than a frame.
		if (Mode == GameMode.Normal)
			PersonController.Instance.AlcoConsumptionZero = true;
		
	}
	
	private void OnGUI()
	{
	}
	
	public void ChangeCharacterOnScene(GameObject person, bool fromWormhole)
	{
		// Passes the same prefab as both the saved prefab and the model to instantiate.
		ChangeCharacterOnScene(person, fromWormhole, person);
	}
	
	public void ChangeCharacterOnScene(GameObject stringPerson, bool fromWormhole, GameObject character = null)
	{
		
	
		if (fromWormhole){
			// A wormhole spawn remembers the prefab; any other spawn instead saves the current
			// camera position.
			saveCharacterString = stringPerson;
		}
		else{ savePersonCameraPosition = PersonController.Instance.personCamera.transform.localPosition; }
		// First we destroy existing character
		Destroy(currentCharacter);
		currentCharacter = null;
		
		
		// Then we istantiate new character and modify all it parameters as we want
		if (character == null)
		{		
			currentCharacter = (GameObject)Instantiate(stringPerson, stringPerson.transform.position, stringPerson.transform.rotation);
		}
		else
		{
			currentCharacter = (GameObject)Instantiate(character, character.transform.position, character.transform.rotation);

		}
		
		if (currentCharacter == null)
		{
			UnityEngine.Debug.LogError("Error: can't instatiate character prefab");
		}

		// In this case string is our prefab, character is instantiated prefab
		currentCharacter.transform.parent = PersonController.Instance.Character.FindChild("Holder").transform;		
		
		// if wormhole don't change place position
		if (!fromWormhole)
		{
			if(PersonController.Instance.IsFlyMode) {
				
				// In fly mode the first-person camera sits 1.8 units below and 3.8 behind the
				// person's local position.
				PersonController.Instance.personCamera.transform.localPosition = new Vector3(0, PersonController.Instance.Person.localPosition.y - 1.8f,
				PersonController.Instance.Person.localPosition.z - 3.8f); 
			}
		}
		else 
		{
			
			PersonController.Instance.personCamera.transform.localPosition = savePersonCameraPosition;
		}
		// The model is placed at the Holder's origin, with scale and rotation reset, whatever
		// transform the prefab had.
		currentCharacter.transform.localPosition = Vector3.zero;
		currentCharacter.transform.localScale = Vector3.one;
		currentCharacter.transform.localRotation = Quaternion.identity;
	}
	
	public void Reset(int level)
	{
		// Clearing the flag lets Update restore timeScale. Level 0 reloads scene 0, level 1
		// restarts in place, and any other level only unpauses.
		Unpause();
		if (level == 0)
		{ 
		
			Application.LoadLevel(level);
		}
		else if (level == 1)
		{
			Restart();
		}
	}
	
	public static void DeathScreen(float time)
	{
		Instance.StartCoroutine(Instance.DeathScreenAfterTime(time));
		
	}
	
	IEnumerator DeathScreenAfterTime(float time)
	{
		// WaitForSeconds uses scaled time, so the wait does not progress while timeScale is 0.
		yield return new WaitForSeconds(time);
		//situation de pub
		calculateur.fromGO = true;
		Pause();
		// Pause sets the Pause UI first, and this call then replaces it with the death screen.
		UIController.Instance.SetUiType(UIController.UIType.DeathScreen);
	}
	
	public void GameOver()
	{
		PowerUp.UnattachPowerUps(PersonController.Instance.gameObject);
		
		StatsController.Instance.ReportGameOver();
		// The death screen appears 3 seconds of game time after the game ends.
		DeathScreen(3);
		if (!StatsController.Instance.IsGameUpgradedToProVersion) {
		}
	}
	
	public static bool IsPaused { get; private set; }
	
	public static void Pause()
	{
		// The guard makes repeated calls harmless, so a second call neither shows ads again nor
		// changes the UI.
		if (IsPaused) return;
		IsPaused = true;
		
		UIController.Instance.SetUiType(UIController.UIType.Pause);
		
		// Script publicitaire si situation de pause avec bouton ou deathscreen on affiche la pub et on desable le fromGO d'ou il vient
		if (calculateur.fromGO) {
			// Example: the first game over raises the count to 1 and shows no ad; the second
			// raises it to 2, sends the interstitial and resets it to 0.
			calculateur.nombre++;
			
			if (calculateur.nombre > 1) {
				GameObject.Find("Ads").SendMessage("showInterstitial", SendMessageOptions.DontRequireReceiver);// Publicite au game over de tracking
				calculateur.nombre = 0;
			}
			calculateur.fromGO = false;
			
		}
		else { // sinon on affiche la pub au bouton pause
			// Every pause not caused by a game over sends both an interstitial and a banner
			// request; Restart later sends destroyBanner.
			GameObject.Find("Ads").SendMessage("showInterstitial", SendMessageOptions.DontRequireReceiver);
			GameObject.Find("Ads").SendMessage("showBanner", SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	private static void Unpause()
	{
		if (!IsPaused) return;
		IsPaused = false;
	}
	
	public void CountDown()
	{
		if (isResuming)
		{
			// Wall-clock time keeps running while timeScale is 0, which Time.time would not.
			TimeSpan newDeltaTime = DateTime.Now - startTime; 
			if (newDeltaTime.TotalSeconds > 3)
			{
				Unpause();
				
				
				countdownTexture.guiTexture.enabled = false;
				isResuming = false;
			}
			else
			{
				// The digit is floor(4 - elapsed seconds); 0.5 s loads digit 3, 1.2 s loads 2 and
				// 2.9 s loads 1.
				countdownTexture.texture = Resources.Load(String.Format("resume_timer_1{0}", Mathf.FloorToInt(4 - (float)newDeltaTime.TotalSeconds))) as Texture2D;
			}
		}
	}
	
	public static void Resume()
	{
		Instance.startTime = System.DateTime.Now;
		Instance.countdownTexture.guiTexture.enabled = true;
		// The UI switches to in-game at once, but the game stays paused until CountDown unpauses
		// it after three seconds.
		Instance.isResuming = true;
		UIController.Instance.SetUiType(UIController.UIType.InGame);
	}
	
	public static bool IsSurvival 
	{
		get 
		{
			return Instance.Mode == GameMode.Survival;
		}
	}
	
	private static void ReportScore(long score, string leaderboardID)
	{
		UnityEngine.Debug.Log ("Reporting score " + score + " on leaderboard " + leaderboardID);
		Social.ReportScore(score, leaderboardID, success =>
		{
			UnityEngine.Debug.Log(success ? "Reported score successfully" : "Failed to report score");
			
		}
		);
	}
	
	private static readonly Dictionary<string, string> appIds = new Dictionary<string, string>();
}
