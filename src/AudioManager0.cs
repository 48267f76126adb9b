/*
 * Keeps one long-lived audio player for each configured Sound entry and plays, stops or re-levels
 * them by name. Volumes are read from PlayerPrefs under "Conf_music" and "Conf_sound". Awake makes
 * the first instance the shared static one and seeds each entry's volume field. Start then creates
 * one GameObject with an AudioSource per entry, so Play, Stop and Volume on a Sound only work
 * after Start has run. Other scripts raise the static changedVolume flag, and the next Update
 * pushes the stored levels to the first three sources.
 */
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class Sound
{
	public string name;
	public AudioClip clip;
	public bool loop;

	private AudioSource source;

	public float volume = 0.7f;
	public float pitch =  1f;

	/// <summary>
	/// Binds the AudioSource and copies clip and loop onto it once; pitch and volume are applied on
	/// each Play instead.
	/// </summary>
	public void SetSource(AudioSource _source)
	{
		source = _source;
		source.clip = clip;
		source.loop = loop;

	}

	/// <summary>
	/// The volume argument overrides the serialized volume field, which Play never reads.
	/// </summary>
	public void Play(float volume)
	{
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
	}

	public void Stop()
	{
		source.Stop();

	}

	public void Volume(float volume)
    {
		source.volume = volume;

    }
}

public class AudioManager0 : MonoBehaviour
{

	[SerializeField]
	public Sound[] sounds;

    private int music;
    private int sound;

    private GameObject gameObject1;
    private GameObject gameObject2;
    private GameObject gameObject3;

    public static bool changedVolume;
    int contador;

    public static AudioManager0 instance = null;

    float volumenMusic;
    float volumenSound;
    int primeraVez;


    void Awake ()
    {
        // A second copy, for example one placed in a reloaded scene, destroys itself before
        // touching the array, so the first instance keeps playing.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);

        for (int i=0; i < sounds.Length; i++)
        {
            // Entries named "Chill" or "Musica" take the music level and every other entry takes
            // the sound level; a missing key reads as 0.
            sounds[i].volume = PlayerPrefs.GetFloat("Conf_sound");
            if (sounds[i].name == "Chill")
            {
                sounds[i].volume = PlayerPrefs.GetFloat("Conf_music");
            }
            if (sounds[i].name == "Musica")
            {
                sounds[i].volume = PlayerPrefs.GetFloat("Conf_music");
            }
        }
    }

	void Start ()
	{
        for (int i = 0; i < sounds.Length; i++)
        {
            GameObject _go = new GameObject("Sound_" + i + "_" + sounds[i].name);
            sounds[i].SetSource(_go.AddComponent<AudioSource>());
            
            // Only the first three objects are kept in fields, so OnLevelWasLoaded can destroy
            // them together with the manager.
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
            DontDestroyOnLoad(_go);
        }

        // PlaySound matches names exactly and plays only the first match; a name with no entry
        // plays nothing.
        PlaySound("Chill");
        PlaySound("Musica");
    }

    void Update()
    {
        if (changedVolume)
        {
            ChangeVolume();
            changedVolume = false;
        }
    }

    public void PlaySound (string _name)
    {
        // On the very first call the two levels are stored as 0.3 before they are read, so later
        // reads find defaults instead of 0.
        primeraVez = PlayerPrefs.GetInt("primeraVez", 0);
        if (primeraVez == 0)
        {
            PlayerPrefs.SetInt("primeraVez", 1);
            PlayerPrefs.SetFloat("Conf_sound", 0.3f);
            PlayerPrefs.SetFloat("Conf_music", 0.3f);
        }

        volumenMusic = PlayerPrefs.GetFloat("Conf_music");
        volumenSound = PlayerPrefs.GetFloat("Conf_sound");

        for (int i = 0; i < sounds.Length; i++)
        {
            if (sounds[i].name == _name)
            {
                // Only "Click" uses the sound level; every other name, including the two music
                // tracks, uses the music level.
                if (_name == "Click")
                {
                    sounds[i].Play(volumenSound);
                }
                else
                {
                    sounds[i].Play(volumenMusic);
                }
                return;
            }
        }
    }

    public void StopSound(string _name)
    {
        for (int i = 0; i < sounds.Length; i++)
        {
            if (sounds[i].name == _name)
            {
                sounds[i].Stop();
                return;
            }
        }
    }

    public void ChangeVolume()
    {
        volumenMusic = PlayerPrefs.GetFloat("Conf_music");
        volumenSound = PlayerPrefs.GetFloat("Conf_sound");

        // The indexes are fixed: entry 0 takes the sound level and entries 1 and 2 take the music
        // level, so the array must hold at least three entries.
        sounds[0].Volume(volumenSound);
        sounds[1].Volume(volumenMusic);
        sounds[2].Volume(volumenMusic);
    }

    void OnLevelWasLoaded(int lvlNum)
    {
        // Entering any of these four game scenes stops "Chill" and destroys the manager together
        // with its first three sound objects.
        if (Application.loadedLevelName == "Levely5" || Application.loadedLevelName == "Levely5_basic"
           || Application.loadedLevelName == "Levely5_6x6" || Application.loadedLevelName == "Levely5_7x7")
        {
            StopSound("Chill");
            Destroy(this.gameObject);
            Destroy(gameObject1);
            Destroy(gameObject2);
            Destroy(gameObject3);
        }
    }
}
