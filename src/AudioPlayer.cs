using UnityEngine;

/// <summary>
/// Persistent singleton that plays the game's sounds through one AudioSource; clips are loaded
/// from Resources under "Sounds/". Awake keeps the first instance across scene loads and destroys
/// any later copy.
/// </summary>
public class AudioPlayer : MonoBehaviour {
    private const string SOUND_PATH = "Sounds/";

    private static AudioPlayer sInstance = null;
    public static AudioPlayer Instance {
        get {
            if (sInstance == null) {
                GameObject obj = new GameObject("AudioPlayer");
                sInstance = obj.AddComponent<AudioPlayer>();
            }
            return sInstance;
        }
    }

    private AudioSource mAudioSource;

    /// <summary>
    /// A sound effect, played over whatever music is playing.
    /// </summary>
    public void PlayAudio(string name)
    {
        mAudioSource.PlayOneShot(Resources.Load(SOUND_PATH + name) as AudioClip);
    }

    /// <summary>
    /// Replaces the music that is playing.
    /// </summary>
    public void PlayMusic(string name, bool loop)
    {
        mAudioSource.clip = Resources.Load(SOUND_PATH + name) as AudioClip;
        mAudioSource.loop = loop;
        mAudioSource.Play();
    }

    public void StopMusic()
    {
        mAudioSource.Stop();
    }

    void Awake()
    {
        if (sInstance != null && sInstance != this)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            sInstance = this;
            DontDestroyOnLoad(gameObject);
            mAudioSource = gameObject.AddComponent<AudioSource>();
        }
    }
}
