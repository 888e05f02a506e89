/*
 * Plays the bottle clip through a fixed pool of sourcesCount AudioSources used in turn, so quick
 * pickups overlap instead of cutting each other off. Pitch rises by deltaPitch for each bottle
 * played since the last PlayNew.
 */
using UnityEngine;

public class BottlesSoundsController : MonoBehaviour {
	public AudioClip bottlesSound;
	public int sourcesCount;
	public float deltaPitch;
	
	private AudioSource[] audioSource;
	private int nextSourceToPlay;
	private float pitch;
	private int bottlesPlayed;
	
	public static BottlesSoundsController Instance;
	
	private void Awake()
	{
		Instance = this;
	}

	private void Start () 
	{
		bottlesSound = SoundsProperties.Instance.bottlesSound;
	
		audioSource = new AudioSource[sourcesCount];
		for (int i = 0; i != sourcesCount; i++)
		{
			audioSource[i] = gameObject.AddComponent<AudioSource>();
			audioSource[i].clip = bottlesSound;
			// Volume is read once here, so later SoundVolume changes do not reach these sources.
			audioSource[i].volume = AudioController.SoundVolume;
			audioSource[i].playOnAwake = false;
			audioSource[i].minDistance = audioSource[i].maxDistance;
		}
		nextSourceToPlay = 0;
		bottlesPlayed = 0;
	}
	
	private void Update ()
	{
	}
	
	private void Play()
	{
		// Example: with deltaPitch 0.05, the third bottle of a run (bottlesPlayed 2) plays at
		// pitch 1.1.
		audioSource[nextSourceToPlay].pitch = 1 + bottlesPlayed * deltaPitch;
		audioSource[nextSourceToPlay].Play();
		nextSourceToPlay++;
		// The modulo needs sourcesCount above zero; with four sources the index cycles 0, 1, 2, 3,
		// 0.
		nextSourceToPlay %= sourcesCount;
		
		bottlesPlayed++;
	}
	
	public static void PlayNew()
	{
		Instance.bottlesPlayed = 0;
		Instance.Play();

	}
	
	public static void PlayNext()
	{
		Instance.Play();
	}
}
