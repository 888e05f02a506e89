using UnityEngine;

public class Building : MonoBehaviour {
	public enum BuildingType
	{
		Usual,
		Mountain,
		Risefield
	}
	
	public BuildingType buildingType;
	/// <summary>
	/// Never placed on the left side of the road.
	/// </summary>
	public bool noLeft;
	/// <summary>
	/// A quarter of it, rounded down, is how many parts on each side must be free of planned obstacles.
	/// </summary>
	public float length;
	/// <summary>
	/// Distance from the road; under 0.1 the environment's xDistance is used.
	/// </summary>
	public float distance;
	/// <summary>
	/// Turned 180 degrees on the left side, so that it faces the road.
	/// </summary>
	public bool rotateLeft;
}
