using UnityEngine;
using System.Collections.Generic;

public class TerrainController : MonoBehaviour {
	public GameObject partPrefab;
	public int partsCount;
	public float partLength;
	
	/// <summary>
	/// Whether the road runs straight; BuildingsController sets it from the environment.
	/// </summary>
	public bool straight;
	
	private List<GameObject> parts = new List<GameObject>();
	
	public TerrainPart LastPart { get; private set; }
	
	public static TerrainController Instance { get; private set; }
	
	void Awake()
	{
		Instance = this;
	}
	
	/// <summary>
	/// Clears the last run's parts and lays a new row. Each part is LastPart before its roadside
	/// buildings and its planned obstacle are placed, because BuildingsController reads it.
	/// </summary>
	public void Restart()
	{
		foreach (var part in parts)
		{
			Destroy(part);
		}
		parts.Clear();
		
		for (int i = 0; i != partsCount; i++)
		{
			var part = (GameObject)Instantiate(partPrefab, new Vector3(0, 0, i * partLength), Quaternion.identity);
			part.transform.parent = transform;
			parts.Add(part);
			
			LastPart = part.GetComponent<TerrainPart>();
			LastPart.IndexNumber = i;
			BuildingsController.GenerateRoadsideBuildings(part.transform);
			ObstaclesController.Instance.PlaceObstacle(LastPart);
		}
	}
}
