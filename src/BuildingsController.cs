/*
 * Places pooled roadside buildings on both sides of each terrain part as the terrain controller
 * calls GenerateRoadsideBuildings once per part. Restart must run before generation because it
 * creates the occupied-part list and picks the starting Town environment. Each environment switch
 * filters its building list, plans obstacles, and records the parts they occupy so that buildings
 * are not placed next to them. Environments alternate between Town and a random choice of
 * RiseField or Mountains. Mountains walk a generated index sequence instead of choosing buildings
 * at random.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Linq;

public class BuildingsController : MonoBehaviour
{
	[Serializable]
	public class Environment
	{
		public enum EnvironmentType
		{
			Town = 0,
			RiseField = 1,
			Mountains = 2,
		} 
		
		public EnvironmentType Type;
		public List<Building> buildings;
		/// <summary>
		/// Number of generated parts before switching to the next environment; for Mountains it is
		/// the minimum length of the generated sequence.
		/// </summary>
		public int lenght;
		public float period; // length of part with one road side generation
		public float xDistance;
		public bool straightRoad;
	}
	
	public List<BuildingsController.Environment> environments;

	private List<Building> buildings;
	
	private BuildingsController.Environment currentEnvironment;
	
	private List<int> occupiedParts;
	
	/// <summary>
	/// Counts every GenerateRoadsideBuildings call and is compared against nextGenerationPart to
	/// decide when the next building pair is due.
	/// </summary>
	private int generatingCalls;
	private int partsGenerated;
	private float nextGenerationPart;
	private int nextEnvironment;
	
	private int lastRightBuilding;
	private int lastLeftBuilding;
	
	private List<int> mountainsSequence;

	public static bool IsTown
	{
		get { return Instance.currentEnvironment.Type == Environment.EnvironmentType.Town; }
	}
	
	public static bool IsMountains
	{
		get { return Instance.currentEnvironment.Type == Environment.EnvironmentType.Mountains; }
	}

	public static BuildingsController Instance { get; private set; }
	
	public static BuildingsController.Environment CurrentEnvironment
	{
		get { return Instance.currentEnvironment; }
	}
	public static int LastBuildingIndex { get; private set; }
	public static int NextBuildingIndex { get { return Mathf.FloorToInt(Instance.nextGenerationPart); } }
	public static float LastBuildingsLenght { get; private set; }
	
	void Awake()
	{
		Instance = this;
	}
	
	void Start()
	{
		environments = EnvironmentProperties.Instance.environments;
		
		foreach (var environment in environments)
		{
			
			foreach (var building in environment.buildings)
			{
				
				
				
				// Pool size per building is 200 divided by the period, rounded up and doubled when
				// left placement is allowed; period 10 gives 20, or 40 with both sides.
				int count = Mathf.CeilToInt(200 / environment.period) * (building.noLeft ? 1 : 2);
				ObjectsPool.Instance.AddPoolElement(new ObjectsPool.PoolElement()
				{
					obj = building.transform,
					count = count
				});
		
			
			}
		}
	}
	
	public static void RemoveOccupiedParts(int startAt, int count)
	{
		for (int i = 0; i != count; i++)
		{
			// List.Remove drops only the first match, so a part listed twice stays occupied after
			// one removal.
			Instance.occupiedParts.Remove(i + startAt);
		}
	}
	
	private void Update()
	{
		
	}
	
	public void Restart()
	{
		LastBuildingIndex = 0;
		
		// Must exist before SetEnvironment, which appends planned obstacle parts to it.
		occupiedParts = new List<int>();
		
		// start with town
		SetEnvironment(Environment.EnvironmentType.Town, true);

		generatingCalls = 0;
		nextGenerationPart = 0;
		partsGenerated = 0;
		nextEnvironment = currentEnvironment.lenght;
	}

	private Environment GetEnvironment(Environment.EnvironmentType type)
	{
		// Returns the first environment of that type in the list, or null when none is configured.
		return environments.FirstOrDefault(environment => environment.Type == type);
	}
	
	private bool IsOccupied(Building building, int partForPlacement)
	{
		// The check spans floor(length/4) parts each side of the placement; length 9 checks parts
		// p-2 to p+2, and length under 4 checks only p.
		var d = Mathf.FloorToInt(building.length/4f);
		
		for (int i = -d; i != d + 1; i++)
		{
			if (occupiedParts.Exists(occupiedPart => occupiedPart == partForPlacement + i))
			{
				return true;
			}
		}
		
		return false;
	}

	private int SetEnvironment(Environment.EnvironmentType type, bool first = false)
	{

		var environment = GetEnvironment(type);
		
		// Only Usual, Mountain and Risefield buildings enter the list, and building indices below
		// refer to this filtered list, not environment.buildings.
		buildings = new List<Building>();
		foreach (var building in environment.buildings)
		{
			if (building.buildingType == Building.BuildingType.Usual ||
				building.buildingType == Building.BuildingType.Mountain ||
				building.buildingType == Building.BuildingType.Risefield)
				
				buildings.Add(building);
		}
		
		currentEnvironment = environment;
		
		// Starting at -1 lets the Mountains walk, which adds one per call, begin at sequence index
		// 0.
		lastRightBuilding = -1;
		lastLeftBuilding = -1;

		
		int lenght = environment.lenght;
	
		if (type == Environment.EnvironmentType.Mountains)
		{
			lenght = GenerateMountainsSequence();
			

		}
		
		
		// The obstacle span is the environment length times its period, rounded up, minus
		// startAtPart; on the first environment the begin part is 0 instead of the terrain's last
		// part index.
		int obstacleBegin = Mathf.CeilToInt(lenght * CurrentEnvironment.period) - ObstaclesController.Instance.startAtPart;
		int environmentBegin = (first ? 0 : TerrainController.Instance.LastPart.IndexNumber) + ObstaclesController.Instance.startAtPart;
		
		
		// In the tutorial, obstacle planning is shifted TutorialPartsCount parts later so the
		// tutorial obstacles come first.
		if (GameController.IsTutorial && !GameController.IsSurvival)
		{
			occupiedParts.AddRange(ObstaclesController.Instance.PlanTutorialObstacles());
			occupiedParts.AddRange(ObstaclesController.Instance.PlanObstacles(obstacleBegin - ObstaclesController.TutorialPartsCount, environmentBegin + ObstaclesController.TutorialPartsCount, type));
		}
		else
		{
			occupiedParts.AddRange(ObstaclesController.Instance.PlanObstacles(obstacleBegin, environmentBegin, type));
		}
		
		return lenght;
	}

	private int SwitchEnvironment()
	{
		int lenght = 0;
		
		if (currentEnvironment.Type == Environment.EnvironmentType.Town)
		{
			// Town always switches to RiseField or Mountains with equal chance; both of those
			// always switch back to Town.
			lenght = SetEnvironment(Tools.RandomBool ? Environment.EnvironmentType.RiseField : Environment.EnvironmentType.Mountains);
		}
		else lenght = SetEnvironment(Environment.EnvironmentType.Town);

		TerrainController.Instance.straight = currentEnvironment.straightRoad;
		
		return lenght;
	}
	
	
	public static void AddPlaceForNextGeneration(float amount)
	{
		Instance.nextGenerationPart += amount;
	}

	private static Vector3 GetBuildingSize(Building building)
	{
		return Tools.GetScaledMeshSize(building.gameObject);
	}
	
	public static void GenerateRoadsideBuildings(Transform parent)
	{
		Instance.generatingCalls++;
		// Calls are skipped until the call count reaches floor(nextGenerationPart). Example with
		// period 2.5: calls 1 and 2 build, calls 3 and 4 return, and call 5 builds with delta 0.
		if (Instance.generatingCalls < Mathf.FloorToInt(Instance.nextGenerationPart))
		{
			return;
		}
		
		// The fractional part of the target becomes the building's z offset within the part.
		float delta = Instance.nextGenerationPart - Mathf.FloorToInt(Instance.nextGenerationPart);
		
		GenerateBuilding(parent, true, delta);
		GenerateBuilding(parent, false, delta);

		Instance.partsGenerated++;
		
		// The period is captured before a possible switch so that the next step averages the old
		// and new periods; a period of 4 followed by 2 gives a step of 3.
		var period = Instance.currentEnvironment.period;
		
		if (Instance.partsGenerated >= Instance.nextEnvironment)
		{			
			Instance.nextEnvironment += Instance.SwitchEnvironment();
		}
	
		Instance.nextGenerationPart += (Instance.currentEnvironment.period + period)/2;
		// The parent must carry a TerrainPart component.
		LastBuildingIndex = parent.GetComponent<TerrainPart>().IndexNumber;
	}

	private int GenerateMountainsSequence()
	{
		mountainsSequence = new List<int>();
		mountainsSequence.Add(0);
		
		// The count comes from the full mountain building list, so it can exceed the filtered list
		// that the sequence later indexes.
		var buildingsCount = EnvironmentProperties.Instance.environments.First (environment => environment.Type == Environment.EnvironmentType.Mountains).buildings.Count;
		
		int i = 1;

		// Each pass appends a fixed pattern: 0, a run of 1s, 2, a run of 3 or 4, 5, a run of 6 or
		// 7, 8, then 1 to 4 more 1s. Each step exists only when enough buildings exist, and passes
		// repeat until the count reaches lenght.
		while (i < currentEnvironment.lenght)
		{
			mountainsSequence.Add(0);
			i++;
			
			
			if (buildingsCount >= 2)
			{
				// Random.Range on ints excludes the upper bound, so a run of 5 to 14 is added.
				var step = UnityEngine.Random.Range(5, 15);
				for (int k = 0; k != step; k++)
				{	
					mountainsSequence.Add(1);
					i++;
				}
			}
			
			if (buildingsCount > 2)
			{
				mountainsSequence.Add(2);
				i++;
			}
			
			if (buildingsCount > 3)
			{
				var step = UnityEngine.Random.Range(5, 15);

			
				// Even-length runs of index 4, or of 3 where there is no building 4 (likewise 7 or 6).
				for (int k = 0; k != (step % 2 == 0 ? step : step + 1); k++)
				{
					mountainsSequence.Add(buildingsCount < 5 ? 3 : 4);
					i++;
				}
			}
			
			if (buildingsCount > 5)
			{
				mountainsSequence.Add(5);
				i++;
			}
			
			if (buildingsCount > 6)
			{
				var step = UnityEngine.Random.Range(5, 15);
	
				for (int k = 0; k != (step % 2 == 0 ? step : step + 1); k++)
				{
					mountainsSequence.Add(buildingsCount < 8 ? 6 : 7);
					i++;
				}
			}
			
			if (buildingsCount > 8)
			{
				mountainsSequence.Add(8);
				i++;
			}
			
			if (buildingsCount >= 8)
			{
				int step = UnityEngine.Random.Range(1, 5);
				for (int k = 0; k != step; k++)
				{
					
					mountainsSequence.Add(1);
					i++;
				}
			}
		}
		
	
		// i is incremented once per added entry, so it equals mountainsSequence.Count, which is
		// usually larger than lenght.
		return i;
	}
	
	private static Building GenerateBuilding(Transform parent, bool right, float delta)
	{
		int buildingIndex = 0;
		
		if (Instance.currentEnvironment.Type == Environment.EnvironmentType.Town ||
			Instance.currentEnvironment.Type == Environment.EnvironmentType.RiseField)
		{
			int last;
			do
			{
				// Rerolls until the index differs from the last one on this side; with a single
				// building the repeat is allowed so the loop ends.
				buildingIndex = UnityEngine.Random.Range(0, Instance.buildings.Count);
				last = right ? Instance.lastRightBuilding : Instance.lastLeftBuilding;
			}
			while (buildingIndex == last && Instance.buildings.Count > 1);
		}
		else if (Instance.currentEnvironment.Type == Environment.EnvironmentType.Mountains)
		{			
			// In Mountains each side advances one sequence position per call, so both sides step
			// through the same sequence in parallel.
			buildingIndex = right ? Instance.lastRightBuilding : Instance.lastLeftBuilding;
			buildingIndex++;
		}

		
		// The last index is stored even when the placement below is skipped, so a skipped slot
		// still counts for the no-repeat rule and the Mountains walk.
		if (right)
			Instance.lastRightBuilding = buildingIndex;
		else 
			Instance.lastLeftBuilding = buildingIndex;
		
		var current = Instance.currentEnvironment.Type == Environment.EnvironmentType.Mountains ? Instance.mountainsSequence[buildingIndex] : buildingIndex;
		
		

		
		
		if (Instance.currentEnvironment.Type == Environment.EnvironmentType.Mountains)
		{
			UnityEngine.Debug.Log(String.Format("Building number: {0}, Instance.mountainsSequence count: {1}, current index: {2}", buildingIndex, Instance.mountainsSequence.Count, current));
			
			UnityEngine.Debug.Log(String.Format("Instance.buildings Count: {0}", Instance.buildings.Count));
		}
		
		var building = Instance.buildings[current];

		if (Instance.IsOccupied(building, parent.GetComponent<TerrainPart>().IndexNumber))
		{
			// A null return means nothing is placed on this side for this part; the caller ignores
			// the result.
			return null;
		}
		
		if (!right && building.noLeft)
		{
			return null;
		}
		
		// The offset maps delta 0..1 onto z -4..4; delta 0.5 gives 0 and delta 0.75 gives 2.
		float localZ = (delta * 2 - 1) * 4;


		return GenerateBuilding(
			parent, 
			building,
			new Vector3((right ? 1 : -1) * 
				(building.distance >= 0.1f ? building.distance : Instance.currentEnvironment.xDistance), 0, localZ),
			!right && building.rotateLeft ? new Vector3(0, 180, 0) : Vector3.zero);
	}
	
	private static Building GenerateBuilding(Transform parent, Building building, Vector3 localPos, Vector3 rotate)
	{
		var clone = ObjectsPool.Push(building.transform);

		clone.parent = parent;
		// Rotation is reset before positioning so that any rotation the returned transform already
		// had does not add to the requested one.
		clone.localRotation = Quaternion.identity;
		clone.localPosition = localPos;
		clone.Rotate(rotate);
		return clone.GetComponent<Building>();
	}
}
