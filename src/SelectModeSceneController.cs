/*
 * Draws the main menu's Normal, Survival and Store buttons, and hands the screen to the store's
 * components when Store is pressed. A mode button saves the mode in PlayerPrefs and asks for level
 * 1, which Engine loads at the end of the frame.
 */
using UnityEngine;

public class SelectModeSceneController : MonoBehaviour {
	public enum UIType
	{
		MainMenu,
		Store
	}
	
	public Rect normalButtonRect;
	public Rect survivalButtonRect;
	public Rect storeButtonRect;
	
	/// <summary>
	/// Starts at MainMenu, the enum's first value.
	/// </summary>
	private UIType uiType;
	
	public static SelectModeSceneController Instance { get; private set; }
	
	void Awake()
	{
		Instance = this;
	}
	
	void Start()
	{
		// As GameController does in the game scene.
		AudioController.Instance.ButtonsSound = SoundsProperties.Instance.buttonsSound;
		SetUiType(UIType.MainMenu);
	}
	
	/// <summary>
	/// The store's components are enabled only on Store.
	/// </summary>
	public void SetUiType(UIType type)
	{
		uiType = type;
		GetComponent<MenuScreen>().enabled = type == UIType.Store;
		GetComponent<StoreMenuController>().enabled = type == UIType.Store;
	}
	
	void OnGUI()
	{
		// In Store mode nothing is drawn here, and the enabled MenuScreen and StoreMenuController
		// draw instead.
		if (uiType != UIType.MainMenu)
			return;
		
		if (AudioController.ButtonSound(Tools.ScaleRect(normalButtonRect), "Normal"))
			StartGame(GameController.GameMode.Normal);
		
		// Survival is offered once the store has saved it as bought.
		if (PlayerPrefs.GetInt(StoreMenuController.SurvivalModeButtonId + StoreMenuController.IsBoughtPlayerPrefsPostfix) != 0 &&
			AudioController.ButtonSound(Tools.ScaleRect(survivalButtonRect), "Survival"))
			StartGame(GameController.GameMode.Survival);
		
		if (AudioController.ButtonSound(Tools.ScaleRect(storeButtonRect), "Store"))
			SetUiType(UIType.Store);
	}
	
	private static void StartGame(GameController.GameMode mode)
	{
		// Saved in PlayerPrefs because loading the level empties the scene.
		PlayerPrefs.SetInt("GameMode", (int)mode);
		Application.LoadLevel(1);
	}
}
