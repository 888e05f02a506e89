/*
 * Each OnGUI draws only the buttons of the current UIType and passes a press to GameController. In
 * game that is pause, when paused it is resume, and on the death screen it is restart or menu.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
	public enum UIType
	{
		InGame,
		Pause,
		DeathScreen
	}
	
	public Rect pauseButtonRect;
	public Rect resumeButtonRect;
	public Rect restartButtonRect;
	public Rect menuButtonRect;
	
	/// <summary>
	/// Starts at InGame, the first value, until SetUiType changes it.
	/// </summary>
	private UIType uiType;
	
	public static UIController Instance { get; private set; }
	
	void Awake()
	{
		Instance = this;
	}
	
	public void SetUiType(UIType type)
	{
		uiType = type;
	}
	
	void OnGUI()
	{
		switch (uiType)
		{
		case UIType.InGame:
			if (AudioController.ButtonSound(Tools.ScaleRect(pauseButtonRect), "Pause"))
				GameController.Pause();
			break;
		case UIType.Pause:
			if (AudioController.ButtonSound(Tools.ScaleRect(resumeButtonRect), "Resume"))
				GameController.Resume();
			break;
		case UIType.DeathScreen:
			if (AudioController.ButtonSound(Tools.ScaleRect(restartButtonRect), "Restart"))
				GameController.Instance.Reset(1);
			if (AudioController.ButtonSound(Tools.ScaleRect(menuButtonRect), "Menu"))
				GameController.Instance.Reset(0);
			break;
		}
	}
}
