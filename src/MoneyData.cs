/// <summary>
/// The saved gold and crystal, shown by Header.SetMoneyText.
/// </summary>
[System.Serializable]
public class MoneyData
{
    public long gold;
    public int crystal;
}
