/*
 * Builds one level's objects into the emptied scene, each component on its own named GameObject,
 * with its inspector fields set in code. Build adds the audio objects shared by both levels, then
 * either the menu or the game. Rects are in the 640 by 960 design units that Tools scales to the
 * screen. Prefabs are inactive objects made here and cloned later by ObjectsPool and
 * TerrainController. The order of the Add calls matters in the game, where GameController comes
 * last.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using EnvironmentType = BuildingsController.Environment.EnvironmentType;

/// <summary>
/// Builds the two levels in code, with small made-up data, as the Unity player loads them from
/// their scenes: level 0 is the menu with the store, level 1 the game.
/// </summary>
public static class Levels {
	public static void Build(int level)
	{
		// Both levels get the audio objects before their own content.
		var audio = Add<AudioController>("AudioController");
		audio.listener = audio.gameObject.AddComponent<AudioListener>();
		var sounds = Add<SoundsProperties>("SoundsProperties");
		sounds.bottlesSound = new AudioClip { name = "bottle" };
		sounds.buttonsSound = new AudioClip { name = "button" };
		sounds.sceneMusicNormal = new AudioClip { name = "music-normal" };
		sounds.sceneMusicSurvival = new AudioClip { name = "music-survival" };
		
		// Any level other than 0 builds the game, as the LoadLevel(1) in StartGame asks.
		if (level == 0)
			BuildMenu();
		else
			BuildGame();
	}
	
	private static void BuildMenu()
	{
		Add<StatsController>("StatsController");
		
		// MenuScreen, StoreMenuController and SelectModeSceneController share this one object,
		// because SelectModeSceneController finds the other two with GetComponent on its own
		// object to switch them on and off.
		var menu = new GameObject("Menu");
		var screen = menu.AddComponent<MenuScreen>();
		// The list spans the full design width from y 140 to 870, below the banner (75 to 130) and
		// above the back button at 880.
		screen.listRect = new Rect(0, 140, 640, 730);
		// Centered, as 120 + 400 + 120 = 640. MenuScreen gives the top quarter (50) to the title,
		// the middle half (100) to the text and the bottom quarter (50) to OK.
		screen.dialogRect = new Rect(120, 380, 400, 200);
		
		var store = menu.AddComponent<StoreMenuController>();
		store.menuSkin = Skin("menu-button");
		store.inGameSkin = Skin("in-game-button");
		store.optionsSkin = Skin("options-button");
		// One Font object serves all three fields.
		store.bottlesFont = store.buttonNameFont = store.descriptionFont = new Font { name = "font" };
		store.bottlesIconRect = new Rect(20, 15, 50, 50);
		store.bottlesRect = new Rect(80, 15, 300, 50);
		store.getBottlesButtonRect = new Rect(440, 15, 180, 50);
		store.bannerRect = new Rect(0, 75, 640, 55);
		store.backButtonRect = new Rect(20, 880, 150, 60);
		store.labelsRect = new Rect(20, 0, 600, 30);
		store.labelsTopPadding = 4;
		store.labelsBottomPadding = 4;
		store.buttonsPadding = 4;
		// An unchecked item is 60 tall and a checked one 90, since MenuScreen steps down by the
		// backgroundRect height of Info or CheckedInfo. The checked description at y 60 fills the
		// extra 30.
		store.buttonsInfo = ButtonInfo(60, new Rect(70, 30, 400, 30));
		store.buttonsCheckedInfo = ButtonInfo(90, new Rect(70, 60, 550, 30));
		store.buttonBackground = Texture("item-background");
		store.iconBackground = Texture("icon-background");
		store.bottleIcon = Texture("bottle");
		store.levelIconOn = Texture("level-on");
		store.levelIconOff = Texture("level-off");
		store.bannerTexture = Texture("banner");
		// The banner style reuses the banner texture object as its background.
		store.customGUIStyle = new GUIStyle { normal = { background = store.bannerTexture } };
		
		var select = menu.AddComponent<SelectModeSceneController>();
		// The three buttons are stacked 100 apart and each is 80 tall, so there are 20 between
		// them. They are centered, as 170 + 300 + 170 = 640.
		select.normalButtonRect = new Rect(170, 300, 300, 80);
		select.survivalButtonRect = new Rect(170, 400, 300, 80);
		select.storeButtonRect = new Rect(170, 500, 300, 80);
	}
	
	private static void BuildGame()
	{
		var characters = Add<CharactersProperties>("CharactersProperties");
		characters.TheFatDragonAnimation = Prefab("TheFatDragon");
		characters.HoverBoardAnimation = Prefab("HoverBoard");
		characters.StolenCapeAnimation = Prefab("StolenCape");
		characters.UFOFromPlutoAnimation = Prefab("UFOFromPluto");
		characters.RoosterAnimation = Prefab("Rooster");
		
		var skyboxes = Add<SkyboxesProperties>("SkyboxesProperties");
		skyboxes.normalSkybox = new Material { name = "skybox-normal" };
		skyboxes.survivalSkybox = new Material { name = "skybox-survival" };
		
		// Mountains with 9 buildings, all that the mountains sequence indexes (up to 8).
		var mountains = Enumerable.Range(0, 9).Select(i => NewBuilding("Mountain" + i, Building.BuildingType.Mountain, 4, 0, false, true));
		// A Building.distance under 0.1 takes the environment's xDistance, so House (0) sits 8
		// from the Town road while Shop keeps its own 12. Tower's length 8 keeps 8 / 4 = 2 parts
		// on each side free of planned obstacles.
		Add<EnvironmentProperties>("EnvironmentProperties").environments = new List<BuildingsController.Environment>
		{
			NewEnvironment(EnvironmentType.Town, 10, 1.5f, 8, true,
				NewBuilding("House", Building.BuildingType.Usual, 4, 0, false, false),
				NewBuilding("Shop", Building.BuildingType.Usual, 6, 12, false, true),
				NewBuilding("Tower", Building.BuildingType.Usual, 8, 0, true, false)),
			NewEnvironment(EnvironmentType.RiseField, 8, 2, 10, false,
				NewBuilding("Barn", Building.BuildingType.Risefield, 4, 0, false, true),
				NewBuilding("Silo", Building.BuildingType.Risefield, 4, 14, true, false)),
			NewEnvironment(EnvironmentType.Mountains, 20, 1, 14, false, mountains.ToArray()),
		};
		
		// The tutorial takes these in list order, part k getting obstacles[k % 3]: Barrier, Cone,
		// Car, Barrier and so on.
		Add<HidrancesProperties>("HidrancesProperties").obstacles = new List<Obstacle>
		{
			Prefab<Obstacle>("Barrier"), Prefab<Obstacle>("Cone"), Prefab<Obstacle>("Car"),
		};
		
		Add<AdsStandIn>("Ads");
		Add<ObjectsPool>("ObjectsPool");
		Add<BuildingsController>("BuildingsController");
		var obstacles = Add<ObstaclesController>("ObstaclesController");
		// With startAtPart 5 and period 6, the tutorial plans parts 5, 11 and on up to 329, which
		// is 55 obstacles over its 330 parts. The Start of ObstaclesController pools CeilToInt(200
		// / 6) = 34 clones of each of the three obstacles.
		obstacles.startAtPart = 5;
		obstacles.period = 6;
		var terrain = Add<TerrainController>("TerrainController");
		// TerrainController.Restart reads a TerrainPart from each clone, so the prefab carries
		// one. Its 150 parts of length 10 lie from z 0 to z 1490.
		terrain.partPrefab = Prefab<TerrainPart>("TerrainPart").gameObject;
		terrain.partsCount = 150;
		terrain.partLength = 10;
		Add<StatsController>("StatsController");
		var bottles = Add<BottlesSoundsController>("BottlesSoundsController");
		bottles.sourcesCount = 4;
		bottles.deltaPitch = 0.05f;
		
		var person = Add<PersonController>("PersonController");
		// Holder becomes a child of Character, while the cameras, Character and Person are
		// children of the PersonController object.
		person.personCamera = Child("PersonCamera", person.transform).AddComponent<Camera>();
		person.followingCamera = Child("FollowingCamera", person.transform).AddComponent<Camera>();
		person.Character = Child("Character", person.transform).transform;
		Child("Holder", person.Character);
		person.Person = Child("Person", person.transform).transform;
		
		var ui = Add<UIController>("UIController");
		ui.pauseButtonRect = new Rect(540, 20, 80, 60);
		ui.resumeButtonRect = new Rect(170, 400, 300, 80);
		// Resume and restart share a rect, but UIController draws only the buttons of the current
		// UIType, so the two never appear together.
		ui.restartButtonRect = new Rect(170, 400, 300, 80);
		ui.menuButtonRect = new Rect(170, 500, 300, 80);
		
		var score = Add<GUIText>("ScoreText");
		var multiplier = Add<GUIText>("MultiplierText");
		var bottlesText = Add<GUIText>("BottlesText");
		var countdown = Add<GUITexture>("Countdown");
		// Disabled, so PrintScreen leaves it out until something enables it.
		countdown.enabled = false;
		
		// Last, so that the others have started before its Start restarts the run.
		var game = Add<GameController>("GameController");
		game.timeScale = 1;
		game.scoreText = score;
		game.multiplierText = multiplier;
		game.bottlesText = bottlesText;
		game.countdownTexture = countdown;
	}
	
	private static T Add<T>(string name) where T : Component, new()
	{
		// The GameObject's name is what PrintScreen shows for the GUIText lines.
		return new GameObject(name).AddComponent<T>();
	}
	
	/// <summary>
	/// A prefab is kept inactive in the scene, as an asset.
	/// </summary>
	private static GameObject Prefab(string name)
	{
		var prefab = new GameObject(name);
		prefab.SetActiveRecursively(false);
		return prefab;
	}
	
	private static T Prefab<T>(string name) where T : Component, new()
	{
		return Prefab(name).AddComponent<T>();
	}
	
	private static GameObject Child(string name, Transform parent)
	{
		var child = new GameObject(name);
		child.transform.parent = parent;
		return child;
	}
	
	private static Building NewBuilding(string name, Building.BuildingType type, float length, float distance, bool noLeft, bool rotateLeft)
	{
		var building = Prefab<Building>(name);
		building.buildingType = type;
		building.length = length;
		building.distance = distance;
		building.noLeft = noLeft;
		building.rotateLeft = rotateLeft;
		return building;
	}
	
	private static BuildingsController.Environment NewEnvironment(EnvironmentType type, int lenght, float period, float xDistance, bool straightRoad, params Building[] buildings)
	{
		// The params array is copied into a new List.
		return new BuildingsController.Environment { Type = type, lenght = lenght, period = period, xDistance = xDistance, straightRoad = straightRoad, buildings = buildings.ToList() };
	}
	
	private static GUISkin Skin(string buttonBackground)
	{
		// Each call makes its own button texture and its own font.
		return new GUISkin { button = new GUIStyle { normal = { background = Texture(buttonBackground) } }, font = new Font { name = "font" } };
	}
	
	private static Texture2D Texture(string name)
	{
		return new Texture2D { name = name };
	}
	
	private static StoreMenuController.StoreButtonInfo ButtonInfo(float height, Rect descriptionRect)
	{
		return new StoreMenuController.StoreButtonInfo
		{
			backgroundRect = new Rect(0, 0, 640, height),
			iconRect = new Rect(10, 5, 50, 50),
			nameRect = new Rect(70, 0, 250, 30),
			descriptionRect = descriptionRect,
			bottlesRect = new Rect(330, 0, 120, 30),
			bottleIconRect = new Rect(455, 5, 20, 20),
			levelIconRect = new Rect(70, 32, 20, 20),
			levelIconPaddingX = 25,
			buyButtonRect = new Rect(500, 10, 120, 40),
		};
	}
}
