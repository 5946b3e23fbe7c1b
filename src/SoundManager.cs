using UnityEngine;

/// <summary>
/// Plays the game's sound on four channels: 1 BGM, 2 a second BGM layer (SoundAddPlay on 1),
/// 3 effects, 4 voice. Lives on the "SoundResources" object and keeps it across scene loads.
/// </summary>
public class SoundManager : MonoBehaviour
{
    // Channel numbers for callers that name the use rather than the channel.
    public enum AudioType
    {
        BGM = 1,
        SE_ONESHOT = 3,
    }

    public static SoundManager Audio;

    // Sound[i] is channel i + 1, so Sound[3] is the voice.
    public static AudioSource[] Sound;

    void Awake()
    {
        Audio = this;
        DontDestroyOnLoad(gameObject);

        Sound = new AudioSource[4];
        for (int i = 0; i < Sound.Length; i++)
        {
            Sound[i] = gameObject.AddComponent<AudioSource>();
        }

        // The option screen saves 0 for on; the BGM layer follows the BGM setting.
        Sound[0].mute = PlayerPrefs.GetInt("BGSound") != 0;
        Sound[1].mute = PlayerPrefs.GetInt("BGSound") != 0;
        Sound[2].mute = PlayerPrefs.GetInt("EffectSound") != 0;
        Sound[3].mute = PlayerPrefs.GetInt("VoiceSound") != 0;
    }

    public void SoundPlay(int ch, string clip)
    {
        SoundPlay(ch, clip, false);
    }

    public void SoundPlay(int ch, string clip, bool loop)
    {
        Play(Sound[ch - 1], clip, loop);
    }

    /// <summary>
    /// Plays on the channel after ch and leaves ch's own clip where it is, so SoundAddPlay(1, ...)
    /// puts a track on channel 2 while the BGM waits to be unpaused.
    /// </summary>
    public void SoundAddPlay(int ch, string clip, bool loop)
    {
        Play(Sound[ch], clip, loop);
    }

    public void SoundPause(int ch)
    {
        Sound[ch - 1].Pause();
    }

    public void SoundUnPause(int ch)
    {
        Sound[ch - 1].UnPause();
    }

    public void SoundOn(int ch)
    {
        SetMute(ch, false);
    }

    public void SoundOff(int ch)
    {
        SetMute(ch, true);
    }

    private void SetMute(int ch, bool mute)
    {
        Sound[ch - 1].mute = mute;
        if (ch == (int)SoundType.Sound_Bg)
        {
            Sound[1].mute = mute;
        }
    }

    // Clips are loaded by name from Resources/Sound.
    private void Play(AudioSource source, string clip, bool loop)
    {
        source.clip = Resources.Load<AudioClip>("Sound/" + clip);
        source.loop = loop;
        source.Play();
    }
}
