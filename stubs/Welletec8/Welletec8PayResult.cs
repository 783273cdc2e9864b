// Stand-in for the publisher's SDK billing: the answer to a purchase.
public class Welletec8PayResult
{
    public string success;
    public string produceid;
}
