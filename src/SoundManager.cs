using UnityEngine;

/// <summary>
/// Singleton that plays music and sound effects over two AudioSources. The mute and music flags
/// are kept in PlayerPrefs.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance { get; private set; }

    public AudioClip background;
    public AudioClip button;
    public AudioClip gameOver;

    private AudioSource musicSource;
    private AudioSource soundSource;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(Instance.gameObject);
            Instance = this;
        }
        musicSource = gameObject.AddComponent<AudioSource>();
        soundSource = gameObject.AddComponent<AudioSource>();
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void PlayMusic(AudioClip clip, bool loop)
    {
        if (IsMusicOff())
        {
            return;
        }
        musicSource.clip = clip;
        musicSource.loop = loop;
        musicSource.Play();
    }

    public void StopMusic()
    {
        musicSource.Stop();
    }

    public void PlaySound(AudioClip clip, bool oneShot, float volume)
    {
        if (IsMuted())
        {
            return;
        }
        if (oneShot)
        {
            soundSource.PlayOneShot(clip, volume);
        }
        else
        {
            soundSource.clip = clip;
            soundSource.volume = volume;
            soundSource.Play();
        }
    }

    public void ToggleMute()
    {
        PlayerPrefs.SetInt("Muted", IsMuted() ? 0 : 1);
    }

    public void ToggleMusic()
    {
        PlayerPrefs.SetInt("MusicOff", IsMusicOff() ? 0 : 1);
        if (IsMusicOff())
        {
            StopMusic();
        }
    }

    public bool IsMuted()
    {
        return PlayerPrefs.GetInt("Muted", 0) == 1;
    }

    public bool IsMusicOff()
    {
        return PlayerPrefs.GetInt("MusicOff", 0) == 1;
    }
}
