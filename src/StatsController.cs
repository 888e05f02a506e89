using UnityEngine;

public class StatsController : MonoBehaviour {
	public const string TotalBottlesKey = "TotalBottles";
	
	public static StatsController Instance { get; private set; }
	
	// The current run's stats.
	public long Score { get; set; }
	public int Multiplier { get; set; }
	public int BottlesCount { get; set; }
	
	/// <summary>
	/// All the bottles the player owns, saved in PlayerPrefs.
	/// </summary>
	public int TotalBottles
	{
		get { return PlayerPrefs.GetInt(TotalBottlesKey, 0); }
		private set { PlayerPrefs.SetInt(TotalBottlesKey, value); }
	}
	
	public bool IsGameUpgradedToProVersion
	{
		get { return BillingStandIn.IsPaid; }
	}
	
	void Awake()
	{
		Instance = this;
	}
	
	public void ResetCurrentGameStats()
	{
		Score = 0;
		Multiplier = 1;
		BottlesCount = 0;
	}
	
	public void ReportGameOver()
	{
		TotalBottles += BottlesCount;
	}
	
	/// <summary>
	/// Takes the bottles from the total and answers true, or answers false and takes nothing when
	/// there are too few.
	/// </summary>
	public static bool TakeBottleLikeGameCoins(int count)
	{
		if (Instance.TotalBottles < count)
			return false;
		
		Instance.TotalBottles -= count;
		return true;
	}
	
	public void BuyBottleOnStore(int count)
	{
		TotalBottles += count;
	}
}
