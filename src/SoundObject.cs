public class SoundObject
{
    // SE indices: 0 opens a panel, 1 closes it.
    public enum SeName
    {
        label1 = 0,
        cancel9 = 1,
        decision2 = 2,
        enter = 3,
        boon013264_ok7 = 5
    }
}
