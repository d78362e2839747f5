/*
 * Keeps one persistent audio object that plays sound effects and looping background music, each
 * switchable on or off. Both switches are restored from PlayerPrefs on Awake and written back
 * whenever they are toggled. Stopping music raises a static event so other audio can stop with it.
 */
using System;
using UnityEngine;

public class AudioMgr : MonoBehaviour
{
    private static AudioMgr _instance;

    private bool isEnableSound = true;

    private bool m_isEnableMusic = true;

    public AudioClip[] sound;

    public AudioClip[] music;

    public AudioSource audiosource;

    public AudioSource musicsource;

    public static string KEY_MUSIC = "music";

    public static AudioMgr Instance
    {
        get
        {
            return _instance;
        }
    }

    public static event Action Event_StopMusic = delegate
    {
    };

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Each Awake overwrites the static instance, so the most recently loaded copy becomes the
        // one used.
        _instance = this;
        // A missing key defaults to 1, so sound and music start enabled on first run.
        isEnableSound = PlayerPrefs.GetInt("Sound", 1) != 0;
        musicsource.loop = true;
        m_isEnableMusic = PlayerPrefs.GetInt(KEY_MUSIC, 1) != 0;
    }

    public void playAudio(AudioType type)
    {
        if (!isEnableSound)
        {
            return;
        }
        // The AudioType value is used directly as the array index, so the sound array must follow
        // the enum order. An empty slot is skipped by the null check.
        AudioClip audioClip = sound[(int)type];
        if (audioClip)
        {
            audiosource.PlayOneShot(audioClip);
        }
    }

    public void playMusic()
    {
        if (!m_isEnableMusic)
        {
            return;
        }
        // Restarting is skipped while music is already playing, so repeated calls do not reset the
        // track. Only the first clip is ever chosen.
        if (!musicsource.isPlaying)
        {
            musicsource.clip = music[0];
            musicsource.Play();
        }
    }

    public void stopMusic()
    {
        musicsource.Pause();
        // Listeners such as the season ambience stop their own sources here.
        Event_StopMusic();
    }

    public bool EnableSound
    {
        get
        {
            return isEnableSound;
        }
    }

    public bool isEnableMusic
    {
        get
        {
            return m_isEnableMusic;
        }
    }

    public bool ChangeSoundEnable()
    {
        isEnableSound = !isEnableSound;
        saveState();
        return isEnableSound;
    }

    /// <summary>
    /// Applies the new state immediately by starting or pausing music, then persists both flags.
    /// </summary>
    public bool ChangeMusicEnable()
    {
        m_isEnableMusic = !m_isEnableMusic;
        if (m_isEnableMusic)
        {
            playMusic();
        }
        else
        {
            stopMusic();
        }
        saveState();
        return m_isEnableMusic;
    }

    private void saveState()
    {
        if (isEnableSound)
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
        }
        PlayerPrefs.SetInt(KEY_MUSIC, m_isEnableMusic ? 1 : 0);
        // Writes both keys on every toggle, so changing one setting also saves the other.
        PlayerPrefs.Save();
    }
}
