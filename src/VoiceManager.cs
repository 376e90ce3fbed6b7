using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class VoiceManager : MonoBehaviour
{
    public static VoiceManager Instance;

    private Dictionary<string, AudioClip> _voiceDictionary;

    private AudioSource _voiceSource;

    private int _index;
    [HideInInspector]
    public bool IsFinishEffect;//当用户触摸角色弹出一个语音内容数组播放后，如果想立马打断则需要再手动将这个值改为true

    void Awake()
    {
        // First instance keeps itself and loads clips; any later copy, such as a reloaded scene's,
        // destroys its own object.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            _voiceSource = GetComponent<AudioSource>();
            LoadVoice();
        }

        if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        _voiceSource.playOnAwake = false;
        _voiceSource.loop = false;
    }

    /// <summary>
    /// 加载音效到字典中
    /// </summary>
    private void LoadVoice()
    {
        _voiceDictionary = new Dictionary<string, AudioClip>();
        AudioClip[] clips = Resources.LoadAll<AudioClip>("Audio/Voices");
        for (int i = 0; i < clips.Length; i++)
        {
            // Dictionary.Add throws if two clips under Audio/Voices share a name.
            _voiceDictionary.Add(clips[i].name, clips[i]);
        }
    }

    /// <summary>
    /// 播放指定名字的音效，并返回播放的音效
    /// </summary>
    /// <returns></returns>
    public AudioClip PlayVoices(string voiceName)
    {
        if (_voiceDictionary.ContainsKey(voiceName))
        {
            _voiceSource.clip = _voiceDictionary[voiceName];
            _voiceSource.Play();
            return _voiceSource.clip;
        }
        return null;
    }

    /// <summary>
    /// 改变语音播放器的静音状态
    /// </summary>
    /// <param name="state"></param>
    public void ChangeVoiceMuteState(bool state)
    {
        _voiceSource.mute = state;
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    public void StopVoice()
    {
        _voiceSource.Stop();
        _voiceSource.clip = null;
    }

    /// <summary>
    /// 播放语音数组
    /// </summary>
    /// <param name="voiceNames"></param>
    /// <param name="next">Set by DelayCallBack1 to go on to the next name; a call from outside starts a new sequence.</param>
    public void PlayVoices(string[] voiceNames, bool next = false)
    {
        if (voiceNames == null || voiceNames.Length <= 0) return;
        // A new sequence first stops any sequence still playing.
        if (!next) StopDelayCallVoices();
        // 1000 is the stop marker set by StopDelayCallVoices, so a new sequence starts from the
        // first clip.
        if (_index == 1000)
        {
            _index = 0;
        }
        // Runs once the index has passed the last name, ending the sequence and leaving _index at
        // 1000.
        if (_index >= voiceNames.Length)
        {
            IsFinishEffect = true;
            StopDelayCallVoices();
        }
        else if (_voiceDictionary.ContainsKey(voiceNames[_index]))
        {
            _voiceSource.clip = _voiceDictionary[voiceNames[_index]];
            _voiceSource.Play();
            IsFinishEffect = false;
            // Waits the clip's length, then advances; e.g. a 2.5 s clip moves to the next name
            // after 2.5 s.
            StartCoroutine(DelayCallBack1(_voiceSource.clip.length, voiceNames));
        }
        else
        {
            // A name without a loaded clip is passed over.
            _index++;
            PlayVoices(voiceNames, true);
        }
    }

    /// <summary>
    /// 延时回调
    /// </summary>
    /// <param name="time"></param>
    /// <param name="voiceNames"></param>
    /// <returns></returns>
    IEnumerator DelayCallBack1(float time, string[] voiceNames)
    {
        yield return new WaitForSeconds(time);
        _index++;
        PlayVoices(voiceNames, true);
    }

    /// <summary>
    /// 停止延迟调用
    /// </summary>
    public void StopDelayCallVoices()
    {
        _voiceSource.Stop();
        _voiceSource.clip = null;
        this._index = 1000;
        // Also cancels any pending step, so an interrupted sequence does not resume.
        StopAllCoroutines();
    }
}
