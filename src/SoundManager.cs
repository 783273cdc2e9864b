/*
 * Keeps two AudioSources on its singleton object, one looping for BGM and one for sound effects,
 * and applies the saved mute settings when the singleton is made. PlayBGM tracks the current track
 * number so that it can skip restarts, and StopBGM clears that number.
 */
using UnityEngine;
using Welletec.Singleton;

/// <summary>
/// Plays "BGM/n" looped and "SE/n" once from Resources.
/// </summary>
public class SoundManager : SingletonMono<SoundManager>
{
    private AudioSource bgmSource;
    private AudioSource seSource;
    private SoundVolume soundVolume = new SoundVolume();
    // The BGM playing now, -1 for none.
    private int bgmNumber = -1;

    public override void OnSingletonInit()
    {
        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
        seSource = gameObject.AddComponent<AudioSource>();
        SetbgmMute(SavableSingleton<SaveData>.Instance.bgmBoolInt);
        SetseMute(SavableSingleton<SaveData>.Instance.seBoolInt);
    }

    public void PlayBGM(int n)
    {
        // Asking for the BGM that is already playing does nothing, so the track does not restart
        // from the beginning.
        if (bgmNumber == n)
        {
            return;
        }
        bgmNumber = n;
        bgmSource.clip = Resources.Load<AudioClip>("BGM/" + n);
        bgmSource.Play();
    }

    public void StopBGM()
    {
        // Resetting to -1 lets the next PlayBGM with the same number start it again.
        bgmNumber = -1;
        bgmSource.Stop();
    }

    public void PlaySE(int n)
    {
        seSource.PlayOneShot(Resources.Load<AudioClip>("SE/" + n));
    }

    public void StopSE()
    {
        seSource.Stop();
    }

    // boolInt is 0 for muted, as OptionPanel stores it.
    public void SetbgmMute(int boolInt)
    {
        soundVolume.bgmMute = boolInt == 0;
        bgmSource.mute = soundVolume.bgmMute;
    }

    public void SetseMute(int boolInt)
    {
        soundVolume.seMute = boolInt == 0;
        seSource.mute = soundVolume.seMute;
    }
}
