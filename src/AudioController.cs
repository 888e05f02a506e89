/*
 * Plays looping music and one-shot sounds through two AudioSources created in Start and reached
 * only through the static Instance, so callers never hold a source. Volumes are static properties
 * loaded from PlayerPrefs, and Update applies the music volume every frame. The ButtonSound
 * overloads draw an immediate-mode GUI button and play ButtonsSound on the frame it reports a
 * click.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {	
	public AudioListener listener;
	private AudioSource musicSource;
	
	public static AudioController Instance;
	
	private AudioSource source;
	
	public static bool IsMusicEnabled { get; set; }
	public static float MusicVolume { get; set; }
	public static float SoundVolume { get; set; }
	
	public AudioClip ButtonsSound { get; set; }
    	
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		IsMusicEnabled = true;

		// Music is hosted on the listener's object; effects go on this object, since Awake has
		// already set Instance to this.
		musicSource = listener.gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
		source = Instance.gameObject.AddComponent<AudioSource>();
		LoadVolumes();
	}
	
	public static void SaveVolumes()
	{
		PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
		PlayerPrefs.SetFloat("AudioVolume", SoundVolume);
	}
	public static void LoadVolumes()
	{
		// Without saved values, music starts at 0.7 and sounds at 1.0; the keys match those
		// written by SaveVolumes.
		MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.7f);
		SoundVolume = PlayerPrefs.GetFloat("AudioVolume", 1.0f);
	}

	// Update is called once per frame
	void Update () 
	{
		// Disabling music only zeroes the volume, so the track keeps playing silently and is
		// audible again as soon as it is re-enabled.
		musicSource.volume = IsMusicEnabled ? MusicVolume : 0.0f;
	}
	
    public static void PlaySound(AudioClip clip)
	{
		// Stopping first means each new sound cuts off the previous one; only one effect plays at
		// a time.
		Instance.source.Stop();
		Instance.source.clip = clip;
		Instance.source.volume = SoundVolume;
		// Setting minDistance equal to maxDistance leaves no distance range over which 3D rolloff
		// fades the clip.
		Instance.source.minDistance = Instance.source.maxDistance;
		Instance.source.Play();
	}	
	
	public static void PlayMusic(AudioClip clip)
	{
		Instance.musicSource.clip = clip;
		Instance.musicSource.Play();
	}
	
	public static void StopMusic()
	{
		Instance.musicSource.Stop();
	}
	
	public static void PlayButtonSound()
	{
		PlaySound(Instance.ButtonsSound);
	}
	public static bool ButtonSound(Rect rect, Texture2D texture)
	{
		bool pressed = GUI.Button(rect, texture);
		if (pressed)
			PlayButtonSound();
		return pressed;
	}
	
	public static bool ButtonSound(Rect rect, string caption)
	{
		bool pressed = GUI.Button(rect, caption);
		if (pressed)
			PlaySound(Instance.ButtonsSound);
		return pressed;
	}
	
	public static bool ButtonSound(Rect rect, string caption, GUIStyle style)
	{
		bool pressed = GUI.Button(rect, caption, style);
		if (pressed)
			PlaySound(Instance.ButtonsSound);
		return pressed;
	}
}
