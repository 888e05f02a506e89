using UnityEngine;

/// <summary>
/// Added to the person while a power-up lasts.
/// </summary>
public class PowerUp : MonoBehaviour {
	public enum PowerUpType
	{
		None,
		GoldenStaff,
		WormHole,
		WineBooster,
		TigerClaw
	}
	
	/// <summary>
	/// Seconds a power-up lasts at level 0; each level adds DurationPerLevel.
	/// </summary>
	public const float BaseDuration = 10;
	public const float DurationPerLevel = 2;
	
	/// <summary>
	/// Saved under the type's name plus this, for example "GoldenStaffDuration".
	/// </summary>
	public const string DurationPlayerPrefsPostfix = "Duration";
	
	public static void SetPowerUpDurationTimeForPowerUpType(PowerUpType type, int level)
	{
		PlayerPrefs.SetFloat(type + DurationPlayerPrefsPostfix, BaseDuration + level * DurationPerLevel);
	}
	
	public static void UnattachPowerUps(GameObject person)
	{
		foreach (PowerUp powerUp in person.GetComponents<PowerUp>())
		{
			Destroy(powerUp);
		}
	}
}
