using UnityEngine;

/// <summary>
/// Plays background music and sound effects by clip name, loaded from Resources under
/// Audio/BGM and Audio/Effects (the same Audio/ folder VoiceManager reads its voices from).
/// Music, effects and voices each have a mute flag, kept in PlayerPrefs as "y" or "n" so the
/// choice survives restarts. Voices themselves are played by VoiceManager; the voice flag mutes
/// it and StopAllEffectAndVoice stops it.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    private const string BGMPath = "Audio/BGM/";
    private const string EffectPath = "Audio/Effects/";

    private const string MuteBGMKey = "MuteBGM";
    private const string MuteEffectKey = "MuteEffect";
    private const string MuteVoiceKey = "MuteVoice";

    private AudioSource _bgmSource;
    // One-shot effects overlap on this source; a looping effect gets its own.
    private AudioSource _effectSource;
    private AudioSource _loopEffectSource;

    private bool _muteBGM;
    private bool _muteEffect;
    private bool _muteVoice;

    /// <summary>
    /// Adds the sources and reads the saved flags.
    /// </summary>
    void Awake()
    {
        _bgmSource = gameObject.AddComponent<AudioSource>();
        _bgmSource.playOnAwake = false;
        _bgmSource.loop = true;

        _effectSource = gameObject.AddComponent<AudioSource>();
        _effectSource.playOnAwake = false;
        _effectSource.loop = false;

        _loopEffectSource = gameObject.AddComponent<AudioSource>();
        _loopEffectSource.playOnAwake = false;
        _loopEffectSource.loop = true;

        _muteBGM = PlayerPrefs.GetString(MuteBGMKey, "n") == "y";
        _muteEffect = PlayerPrefs.GetString(MuteEffectKey, "n") == "y";
        _muteVoice = PlayerPrefs.GetString(MuteVoiceKey, "n") == "y";

        ApplyVoiceMute();
    }

    /// <summary>
    /// Plays the effect clip Audio/Effects/effectName. With loop false it plays once and may
    /// overlap other effects; with loop true it repeats until stopped, replacing any looping
    /// effect already on. Nothing plays while effects are muted or when there is no such clip.
    /// </summary>
    public void PlayEffect(string effectName, bool loop = false)
    {
        if (_muteEffect)
            return;

        AudioClip clip = LoadClip(EffectPath + effectName);
        if (clip == null)
            return;

        if (loop)
        {
            _loopEffectSource.clip = clip;
            _loopEffectSource.loop = true;
            _loopEffectSource.Play();
        }
        else
        {
            _effectSource.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Starts the looping music Audio/BGM/bgmName, replacing the current music; the same music
    /// already playing goes on without restarting. While music is muted the clip is only set, and
    /// it starts when music is unmuted.
    /// </summary>
    public void PlayBGM(string bgmName)
    {
        AudioClip clip = LoadClip(BGMPath + bgmName);
        if (clip == null)
            return;

        if (_bgmSource.clip == clip && _bgmSource.isPlaying)
            return;

        _bgmSource.clip = clip;
        _bgmSource.loop = true;
        if (!_muteBGM)
        {
            _bgmSource.Play();
        }
    }

    /// <summary>
    /// Stops every effect, looping or not, and the voice VoiceManager is playing. Music goes on.
    /// </summary>
    public void StopAllEffectAndVoice()
    {
        StopEffects();
        if (VoiceManager.Instance != null)
        {
            VoiceManager.Instance.StopDelayCallVoices();
        }
    }

    public bool IsMuteBGM()
    {
        return _muteBGM;
    }

    public bool IsMuteEffect()
    {
        return _muteEffect;
    }

    public bool IsMuteVoice()
    {
        return _muteVoice;
    }

    /// <summary>
    /// Toggles the music mute. Muting stops the music; unmuting starts the last music again.
    /// </summary>
    public void OnClickBGM()
    {
        _muteBGM = !_muteBGM;
        SaveFlag(MuteBGMKey, _muteBGM);

        if (_muteBGM)
        {
            _bgmSource.Stop();
        }
        else if (_bgmSource.clip != null)
        {
            _bgmSource.Play();
        }
    }

    /// <summary>
    /// Toggles the effect mute. Muting also stops the effects that are playing.
    /// </summary>
    public void OnClickEffect()
    {
        _muteEffect = !_muteEffect;
        SaveFlag(MuteEffectKey, _muteEffect);

        if (_muteEffect)
        {
            StopEffects();
        }
    }

    /// <summary>
    /// Toggles the voice mute and passes it on to VoiceManager.
    /// </summary>
    public void OnClickVoice()
    {
        _muteVoice = !_muteVoice;
        SaveFlag(MuteVoiceKey, _muteVoice);
        ApplyVoiceMute();
    }

    private void StopEffects()
    {
        _effectSource.Stop();
        _loopEffectSource.Stop();
        _loopEffectSource.clip = null;
    }

    private void ApplyVoiceMute()
    {
        if (VoiceManager.Instance != null)
        {
            VoiceManager.Instance.ChangeVoiceMuteState(_muteVoice);
        }
    }

    private static void SaveFlag(string key, bool value)
    {
        PlayerPrefs.SetString(key, value ? "y" : "n");
    }

    /// <summary>
    /// The clip at Resources/path (Resources keeps what it has loaded); a missing one is logged.
    /// </summary>
    private AudioClip LoadClip(string path)
    {
        AudioClip clip = Resources.Load<AudioClip>(path);
        if (clip == null)
        {
            Debug.Log("AudioManager: no clip at Resources/" + path);
        }
        return clip;
    }
}
