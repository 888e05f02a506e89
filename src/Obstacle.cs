using UnityEngine;

/// <summary>
/// Marks an obstacle prefab; HidrancesProperties lists them.
/// </summary>
public class Obstacle : MonoBehaviour {
}
