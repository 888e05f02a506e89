using UnityEngine;

public class TerrainPart : MonoBehaviour {
	/// <summary>
	/// Position of the part in the run's row, from 0.
	/// </summary>
	public int IndexNumber;
}
