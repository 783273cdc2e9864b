// Stand-in for the publisher's SDK billing: the product to buy.
public class Welletec8Product
{
    public string name;
    public string purchaseID;
    public bool isConsumable;
}
