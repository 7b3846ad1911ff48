/*
 * Plays the music and the click sound and keeps both switches, across scenes and restarts, under
 * KeySave keys. A second instance, from a scene loaded later, removes itself.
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
        ChangeIsMusic(PlayerPrefs.GetInt(KeySave.KeyMusic, 1) == 1);
        ChangeIsSound(PlayerPrefs.GetInt(KeySave.KeySound, 1) == 1);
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
        PlayerPrefs.SetInt(KeySave.KeyMusic, isMusic ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void ChangeIsSound(bool isSound)
    {
        _isSound = isSound;
        _soundSource.mute = !isSound;
        PlayerPrefs.SetInt(KeySave.KeySound, isSound ? 1 : 0);
        PlayerPrefs.Save();
    }
}
