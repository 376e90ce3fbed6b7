using UnityEngine;

/// <summary>
/// One shared player with four sources: short effects, long effects, channel 2 for voices, and
/// music.
/// </summary>
public class SoundManager : MonoBehaviour
{

    private bool effectEnable = true;
    /// <summary>
    /// Only gates starting and stopping; switching it off leaves sounds that are already playing
    /// alone, and the Stop methods then do nothing.
    /// </summary>
    public bool EffectEnable {
        get {
            return effectEnable;
        }
        set {
            effectEnable = value;
        }
    }

    private bool bgmEnable = true;
    public bool BGMEnable {
        get {
            return bgmEnable;
        }
        // Takes effect at once: music stops, or restarts from the beginning.
        set {
            bgmEnable = value;

            if (!bgmEnable) {
                bgmSource.Stop();
            } else {
                bgmSource.Play();
            }
        }
    }

    /// <summary>
    /// Null until a SoundManager runs Awake.
    /// </summary>
    static public SoundManager instance = null;
    public AudioSource efxSourceLong;
    public AudioSource efxSource;
    public AudioSource bgmSource;
    public AudioSource efxSourceChannel2;
    void Awake()
    {
        //Check if instance already exists
        if (instance == null)

            //if not, set instance to this
            instance = this;

        //If instance already exists and it's not this:
        else if (instance != this)

            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a SoundManager.
            Destroy(gameObject);

        //Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// A source holds one clip, so this cuts off any effect still playing.
    /// </summary>
    public void PlaySingle(AudioClip clip)
    {
        if (EffectEnable) {
            efxSource.clip = clip;
            efxSource.Play();
        }
    }
    public void PlayLongEffect(AudioClip clip)
    {
        if (EffectEnable) {
            efxSourceLong.clip = clip;
            efxSourceLong.Play();
        }
    }

    public void StopLongEffect()
    {

        if (EffectEnable) {
            efxSourceLong.Stop();
        }
    }

    /// <summary>
    /// Unlike PlaySingle, the request is dropped while an effect is playing, so the current one is
    /// never cut off.
    /// </summary>
    public void PlaySingle2(AudioClip clip)
    {
        if (efxSource.isPlaying) {
            return;
        }

        if (EffectEnable) {
            efxSource.clip = clip;
            efxSource.Play();
        }
    }

    public void StopSingle()
    {
        if (EffectEnable) {
            efxSource.Stop();
        }

    }

    public void PlayChannel2(AudioClip clip)
    {
        if (EffectEnable) {
            efxSourceChannel2.clip = clip;
            efxSourceChannel2.Play();
        }
    }

    /// <summary>
    /// Reports the playing state whether or not effects are enabled.
    /// </summary>
    public bool Channel2IsPlaying()
    {
        return efxSourceChannel2.isPlaying;
    }

    public void StopChannel2()
    {

        if (EffectEnable) {
            efxSourceChannel2.Stop();
        }
    }


}
