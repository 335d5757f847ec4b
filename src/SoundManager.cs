/*
 * Keeps one AudioSource per sound on the manager's own object, each loaded in Awake from a
 * Resources path, so button sounds can play over the looping music. Awake runs while the first
 * GetInstance adds the component, so every source is ready before the instance is returned.
 */
using UnityEngine;

/// <summary>
/// The game's sounds: looping background music and the button sounds. GetInstance creates it on
/// first call, on an object kept over scene loads, and the music starts at once.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;

    private AudioSource backgroundMusic;
    private AudioSource buttonSound;
    private AudioSource backButtonSound;
    private AudioSource nextButtonSound;

    public static SoundManager GetInstance()
    {
        if (instance == null)
        {
            GameObject soundObj = new GameObject("SoundManager");
            DontDestroyOnLoad(soundObj);
            instance = soundObj.AddComponent<SoundManager>();
        }
        return instance;
    }

    void Awake()
    {
        backgroundMusic = AddSound("Sounds/BackgroundMusic", true);
        buttonSound = AddSound("Sounds/ButtonSound", false);
        backButtonSound = AddSound("Sounds/BackButtonSound", false);
        nextButtonSound = AddSound("Sounds/NextButtonSound", false);
        StartBackGroungMusic();
    }

    AudioSource AddSound(string _clipPath, bool _loop)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>(_clipPath);
        source.loop = _loop;
        return source;
    }

    public void PlayButtonSound()
    {
        // Play restarts a sound that is already playing, so quick taps cut each other off.
        buttonSound.Play();
    }

    public void PlayBackButtonSound()
    {
        backButtonSound.Play();
    }

    public void PlayGamePlayNextButtonSound()
    {
        nextButtonSound.Play();
    }

    public void StartBackGroungMusic()
    {
        // Calling this while the music plays restarts it from the beginning.
        backgroundMusic.Play();
    }

    public void StopBackGroungMusic()
    {
        backgroundMusic.Stop();
    }
}
