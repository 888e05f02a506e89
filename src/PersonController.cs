using UnityEngine;

public class PersonController : MonoBehaviour {
	public enum ViewType
	{
		FirstPerson,
		ThirdPerson
	}
	
	/// <summary>
	/// Saved by the store as its integer; a missing pref reads 0, TheFatDragon.
	/// </summary>
	public enum PlayerVehicle
	{
		TheFatDragon = 0,
		HoverBoard,
		StolenCape,
		UFOFromPluto,
		None
	}
	
	public static ViewType PersonView;
	
	/// <summary>
	/// The vehicle the store saved, when it is owned; else TheFatDragon.
	/// </summary>
	public static PlayerVehicle Vehicle
	{
		get
		{
			PlayerVehicle vehicle = (PlayerVehicle)PlayerPrefs.GetInt(StoreMenuController.PlayerVehicleKey, (int)PlayerVehicle.TheFatDragon);
			return StoreMenuController.IsVehicleBought(vehicle) ? vehicle : PlayerVehicle.TheFatDragon;
		}
	}
	
	public Camera personCamera;
	public Camera followingCamera;
	public Transform Character;
	public Transform Person;
	
	public bool IsFlyMode { get; set; }
	public bool AlcoConsumptionZero { get; set; }
	
	public static PersonController Instance { get; private set; }
	
	void Awake()
	{
		Instance = this;
	}
	
	/// <summary>
	/// Starts the run afresh.
	/// </summary>
	public void Restart()
	{
		IsFlyMode = false;
		AlcoConsumptionZero = false;
	}
}
