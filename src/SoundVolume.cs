/// <summary>
/// Serializable volume settings with mute flags; Init restores every field to its initial value.
/// </summary>
[System.Serializable]
public class SoundVolume
{
    public float BGM = 1.0f;
    public float Voice = 1.0f;
    public float SE = 1.0f;

    public bool bgmMute;
    public bool seMute;

    public void Init()
    {
        BGM = 1.0f;
        Voice = 1.0f;
        SE = 1.0f;

        bgmMute = false;
        seMute = false;
    }
}
