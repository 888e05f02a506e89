using UnityEngine;
using System.Collections.Generic;

public class ObstaclesController : MonoBehaviour {
	/// <summary>
	/// How many parts after an environment's first part its obstacles begin.
	/// </summary>
	public int startAtPart;
	/// <summary>
	/// One obstacle is planned every this many parts.
	/// </summary>
	public int period;
	
	public const int TutorialPartsCount = 330;
	
	// Planned obstacle prefab by part index.
	private Dictionary<int, Obstacle> plannedObstacles = new Dictionary<int, Obstacle>();
	
	public static ObstaclesController Instance { get; private set; }
	
	void Awake()
	{
		Instance = this;
	}
	
	void Start()
	{
		foreach (var obstacle in HidrancesProperties.Instance.obstacles)
		{
			// Like the buildings, enough clones for about 200 parts.
			ObjectsPool.Instance.AddPoolElement(new ObjectsPool.PoolElement()
			{
				obj = obstacle.transform,
				count = Mathf.CeilToInt(200f / period)
			});
		}
	}
	
	public void Restart()
	{
		plannedObstacles.Clear();
	}
	
	/// <summary>
	/// Plans an obstacle drawn at random every period parts from startPart over partsCount parts,
	/// and returns the planned part indices.
	/// </summary>
	public List<int> PlanObstacles(int partsCount, int startPart, BuildingsController.Environment.EnvironmentType environmentType)
	{
		var obstacles = HidrancesProperties.Instance.obstacles;
		return Plan(partsCount, startPart, k => obstacles[Random.Range(0, obstacles.Count)]);
	}
	
	/// <summary>
	/// Plans the tutorial's parts from startAtPart like PlanObstacles, taking the obstacles in
	/// list order.
	/// </summary>
	public List<int> PlanTutorialObstacles()
	{
		var obstacles = HidrancesProperties.Instance.obstacles;
		return Plan(TutorialPartsCount, startAtPart, k => obstacles[k % obstacles.Count]);
	}
	
	private List<int> Plan(int partsCount, int startPart, System.Func<int, Obstacle> obstacle)
	{
		var planned = new List<int>();
		for (int part = startPart, k = 0; part < startPart + partsCount; part += period, k++)
		{
			plannedObstacles[part] = obstacle(k);
			planned.Add(part);
		}
		return planned;
	}
	
	/// <summary>
	/// Puts a pooled clone of the part's planned obstacle, if any, on the part.
	/// </summary>
	public void PlaceObstacle(TerrainPart part)
	{
		Obstacle obstacle;
		if (!plannedObstacles.TryGetValue(part.IndexNumber, out obstacle))
			return;
		
		var clone = ObjectsPool.Push(obstacle.transform);
		clone.parent = part.transform;
		clone.localPosition = Vector3.zero;
		clone.localRotation = Quaternion.identity;
	}
}
