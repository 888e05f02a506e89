using UnityEngine;
using System.Collections.Generic;

public class EnvironmentProperties : MonoBehaviour {
	/// <summary>
	/// BuildingsController copies this list in its Start.
	/// </summary>
	public List<BuildingsController.Environment> environments;
	
	
	public static EnvironmentProperties Instance { get; private set; }
	
	void Awake()
	{
		// Other components read Instance in Start, so it must be set here in Awake.
		Instance = this;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
