// Stand-in for the publisher's SDK billing: the store's answer to a price query, as key and value pairs.
using System.Collections.Generic;

public class Welletec8MapData
{
    public List<Welletec8MapEntry> maplist = new List<Welletec8MapEntry>();
}
