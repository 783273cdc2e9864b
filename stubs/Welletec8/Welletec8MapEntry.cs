// Stand-in for the publisher's SDK billing: one key and value pair of Welletec8MapData.
public class Welletec8MapEntry
{
    public string key;
    public string value;
}
