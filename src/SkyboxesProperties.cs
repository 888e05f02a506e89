/*
 * Holds the normal and survival skyboxes, reached through the Instance set in Awake.
 */
using UnityEngine;

public class SkyboxesProperties : MonoBehaviour {
	public Material normalSkybox;
	public Material survivalSkybox;
	
	public static SkyboxesProperties Instance { get; private set; }
	
	void Awake()
	{
		Instance = this;
	}
}
