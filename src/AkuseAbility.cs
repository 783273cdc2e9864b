/// <summary>
/// The summed effects of the equipped accessories.
/// </summary>
[System.Serializable]
public class AkuseAbility
{
    public int[] addStatusList = new int[5];
    public int[] addStatusRateList = new int[5];
    public int addExpRate;
    public int addGoldRate;
    public int addEndCount;

    public void SetAkuseAbility()
    {
        SaveData save = SavableSingleton<SaveData>.Instance;
        addStatusList = new int[5];
        addStatusRateList = new int[5];
        addExpRate = 0;
        addGoldRate = 0;
        addEndCount = 0;
        foreach (int n in save.heroSaveData.setAkuseNumberList)
        {
            if (n < 0)
            {
                continue;
            }
            AkuseMaster m = CommonCanvas.s_CommonCanvas.akuseMasterTable.All[n];
            // The value AkuseContent.SetAkuseText shows.
            int amount = m.Amount + m.Amount * (1 + save.akuseSaveDataList[n].plusAmount) / 10;
            int[] list = m.SelectAdd == 0 ? addStatusList : addStatusRateList;
            if (m.SelectAkuse == 0)
            {
                list[m.SelectStatus] += amount;
            }
            else if (m.SelectAkuse == 1)
            {
                for (int i = 0; i < list.Length; i++)
                {
                    list[i] += amount;
                }
            }
            else if (m.SelectAkuse == 2)
            {
                addExpRate += amount;
            }
            else if (m.SelectAkuse == 3)
            {
                addGoldRate += amount;
            }
            else if (m.SelectAkuse == 4)
            {
                addEndCount += amount;
            }
        }
    }
}
