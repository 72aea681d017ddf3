using UnityEngine;

/// <summary>
/// Background music and effects through AudioSources on this object. The music is muted unless
/// GameSetting.isBackOn; effects are skipped unless isEffOn. Named clips load from Resources "Sound/{name}".
/// </summary>
public class SoundMgr : MonoBehaviour
{
    static SoundMgr _instance;
    public static SoundMgr Instance
    {
        get
        {
            if (_instance == null) _instance = new GameObject("SoundMgr").AddComponent<SoundMgr>();
            return _instance;
        }
    }

    public AudioSource bgSource;
    public AudioSource effSource;
    public AudioSource oneTimeSource;   // a voice that a later one replaces

    void Awake()
    {
        _instance = this;
        if (bgSource == null) bgSource = gameObject.AddComponent<AudioSource>();
        if (effSource == null) effSource = gameObject.AddComponent<AudioSource>();
        if (oneTimeSource == null) oneTimeSource = gameObject.AddComponent<AudioSource>();
    }

    void Update()
    {
        bgSource.mute = !GameSetting.Instance.isBackOn;
    }

    public void play(BgMusic music)
    {
        bgSource.clip = Resources.Load("Sound/" + music) as AudioClip;
        bgSource.loop = true;
        bgSource.mute = !GameSetting.Instance.isBackOn;
        bgSource.Play();
    }

    public void playEffect(EffectMusic effect)
    {
        playEffect(Resources.Load("Sound/" + effect) as AudioClip);
    }

    public void playEffect(AudioClip clip)
    {
        if (clip == null || !GameSetting.Instance.isEffOn) return;
        effSource.PlayOneShot(clip);
    }

    /// <summary>With replace the previous one-time clip stops; else both sound.</summary>
    public void PlayReplaceableOneTimeAudioClip(AudioClip clip, bool replace)
    {
        if (clip == null || !GameSetting.Instance.isEffOn) return;
        if (replace)
        {
            oneTimeSource.Stop();
            oneTimeSource.clip = clip;
            oneTimeSource.Play();
        }
        else
        {
            oneTimeSource.PlayOneShot(clip);
        }
    }
}
