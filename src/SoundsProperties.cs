/*
 * Holds the bottle and button sounds and the music for each mode, reached through the Instance set
 * in Awake.
 */
using UnityEngine;

public class SoundsProperties : MonoBehaviour {
	public AudioClip bottlesSound;
	public AudioClip buttonsSound;
	public AudioClip sceneMusicNormal;
	public AudioClip sceneMusicSurvival;
	
	public static SoundsProperties Instance { get; private set; }
	
	void Awake()
	{
		Instance = this;
	}
}
