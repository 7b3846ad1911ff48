/*
 * Plays the music and the click sound and keeps both switches, on at start, across scenes; they are
 * not saved. A second instance, from a scene loaded later, removes itself.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource _musicSource;
    public AudioSource _soundSource;
    public AudioClip _clickClip;
    private bool _isSound;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        ChangeIsMusic(true);
        ChangeIsSound(true);
        _musicSource.Play();
    }

    public void PlayClick()
    {
        if (_isSound)
        {
            _soundSource.PlayOneShot(_clickClip);
        }
    }

    public void ChangeIsMusic(bool isMusic)
    {
        _musicSource.mute = !isMusic;
    }

    public void ChangeIsSound(bool isSound)
    {
        _isSound = isSound;
        _soundSource.mute = !isSound;
    }
}
