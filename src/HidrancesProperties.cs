using UnityEngine;
using System.Collections.Generic;
public class HidrancesProperties : MonoBehaviour {
 
	/// <summary>
	/// Obstacle prefabs configured in the Inspector.
	/// </summary>
	public List<Obstacle> obstacles;
	
	public static HidrancesProperties Instance { get; private set; }
	
	void Awake()
	{
		// Set in Awake so that other scripts' Start methods can use Instance.
		Instance = this;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
