/*
 * Holds inspector-assigned character animation prefabs behind a static Instance set in Awake.
 * GameController copies these prefabs in its own Start.
 */
using UnityEngine;

public class CharactersProperties : MonoBehaviour {
	public GameObject TheFatDragonAnimation;
	public GameObject HoverBoardAnimation;
	public GameObject StolenCapeAnimation;
	public GameObject UFOFromPlutoAnimation;
	public GameObject RoosterAnimation;
	
	/// <summary>
	/// These fall offsets, 3 and 6, are hidden from the inspector, so only code changes these
	/// values.
	/// </summary>
	[HideInInspector] public float MinFallShifted = 3;
	[HideInInspector] public float MaxFallShifted = 6;
	
	public static CharactersProperties Instance { get; private set; }
	
	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
