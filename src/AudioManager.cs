/*
 * Plays named audio clips through one manager object that survives scene loads. Each Sound2 entry
 * holds a clip and its settings. Awake keeps a single instance and sets each entry's volume from
 * the stored Conf_sound or Conf_music preference. Start then creates one GameObject with an
 * AudioSource per entry and binds it through SetSource, so PlaySound only works after Start has
 * run. PlaySound and StopSound find entries by name. The first six sound objects are kept so that
 * loading SelLevel1 can destroy them along with the manager.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


/// <summary>
/// Serializable so that Unity can store and edit the sounds array of entries on the AudioManager
/// component.
/// </summary>
[System.Serializable]
public class Sound2
{
	public string name2;
	public AudioClip clip2;
	
	public float volume2=0.7f;
	public float pitch2=1f;

	public bool loop2;

	private AudioSource source2;

	/// <summary>
	/// Binds the AudioSource that plays this entry and copies the clip and loop flag into it once;
	/// volume and pitch are applied on each Play.
	/// </summary>
	public void SetSource(AudioSource _source2)
	{
		source2 = _source2;
		source2.clip = clip2;
		source2.loop = loop2;
	}
	public void Play(float volume)
	{
		
		// Volume and pitch come from this entry's own fields, which Awake filled from the
		// preferences, and are reapplied on every call.
		source2.volume = volume2;
		source2.pitch = pitch2;
		source2.Play();
	}
	public void Stop()
	{
		source2.Stop();
	}
	

	
}
public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first AudioManager to wake; later copies destroy themselves, so this points at
	/// the surviving one.
	/// </summary>
	public static AudioManager instance;
	[SerializeField]
	public Sound2[] sounds;
	int music=0, sound=0;

	/// <summary>
	/// Hold the objects created for entries 0 to 5 in Start; objects for later entries are not
	/// tracked here.
	/// </summary>
	private GameObject gameObject1 = null;
	private GameObject gameObject2 = null;
	private GameObject gameObject3 = null;
	private GameObject gameObject4 = null;
	private GameObject gameObject5 = null;
	private GameObject gameObject6 = null;
    private float volumenMusic;
    private float volumenSound;


    void Awake()
    {
        // A second manager, for example from a reloaded scene, removes itself before touching the
        // sounds, so only one persistent manager remains.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;

        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);

        for (int i = 0; i < sounds.Length; i++)
        {

            // Every entry starts at the effects volume (a missing key reads as 0). The name checks
            // below give music tracks Conf_music and raise SonidoCompleted by 0.2, e.g. Conf_sound
            // 0.5 gives 0.7.
            sounds[i].volume2 = PlayerPrefs.GetFloat("Conf_sound");
            if (sounds[i].name2 == "Chill" || sounds[i].name2 == "SonidoFuente" || sounds[i].name2=="MusicaLevel")
            {
                sounds[i].volume2 = PlayerPrefs.GetFloat("Conf_music");
            }
            if(sounds[i].name2 == "SonidoCompleted")
            {
                float vol = PlayerPrefs.GetFloat("Conf_sound");
                sounds[i].volume2 = vol + 0.2f;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < sounds.Length; i++)
        {
            
			// The name includes the index and the entry name, e.g. Sound_0_Chill, so each source
			// is distinct in the hierarchy.
			GameObject _go = new GameObject("Sound_" + i + "_" + sounds[i].name2);
			sounds[i].SetSource(_go.AddComponent<AudioSource>());
            if (i == 0)
            {
                gameObject1 = _go;
            }
            if (i == 1)
            {
                gameObject2 = _go;
            }
            if (i == 2)
            {
                gameObject3 = _go;
            }
            if (i == 3)
            {
                gameObject4 = _go;
            }
            if (i == 4)
            {
                gameObject5 = _go;
            }
            if (i == 5)
            {
                gameObject6 = _go;
            }
            
			// Kept across scene loads like the manager, so a playing clip continues after a scene
			// change.
			DontDestroyOnLoad(_go);
		}
        // Soundlevel defaults to 1 when it is unset, so Chill starts on first launch.
        int nivelmusic = PlayerPrefs.GetInt("Soundlevel",1);
        if(nivelmusic == 1){
            PlaySound("Chill");
        }
		
	}

	// Update is called once per frame
	void Update()
	{

		

	}
	/// <summary>
	/// Plays the first entry whose name matches and then returns; an unknown name plays nothing.
	/// Both volume preferences are reread on each call.
	/// </summary>
	public void PlaySound(string _name)
	{
        volumenMusic = PlayerPrefs.GetFloat("Conf_music");
        volumenSound = PlayerPrefs.GetFloat("Conf_sound");

        for (int i = 0; i < sounds.Length; i++)
		{
			if (sounds[i].name2 == _name)
			{
                if (_name == "Chill" || _name == "SonidoFuente")
                {
                    sounds[i].Play(volumenMusic);
                }
                else if( _name == "MusicaLevel")
                {
                    float vol = volumenMusic - 0.5f;
                    sounds[i].Play(vol);
                }
                else {
                   
                    sounds[i].Play(volumenSound);
                }
				
				return;

			}
		}
	}

	/// <summary>
	/// Stops the first matching entry. Any exception from Stop is swallowed, for example when the
	/// entry's source has not been bound yet.
	/// </summary>
	public void StopSound(string _name)
	{
		for (int i = 0; i < sounds.Length; i++)
		{
			if (sounds[i].name2 == _name)
			{
				if (sounds[i] == null)
				{

				}
				try
				{
					sounds[i].Stop();
				}
				catch
				{

				}
				
				
				return;

			}
		}
	}

	/// <summary>
	/// When SelLevel1 loads, the manager and the six tracked sound objects are destroyed, which
	/// ends their playback.
	/// </summary>
	void OnLevelWasLoaded(int lvlNum)
	{
		
			if (Application.loadedLevelName == "SelLevel1")
			{
				Destroy(this.gameObject);
				Destroy(gameObject1);
				Destroy(gameObject2);
				Destroy(gameObject3);
				Destroy(gameObject4);
				Destroy(gameObject5);
				Destroy(gameObject6);



			}
		
	}
}
