/// <summary>
/// A serializable pair of a product name and an amount.
/// </summary>
[System.Serializable]
public class KakinItem
{
    public string productName;
    public int amount;
}
