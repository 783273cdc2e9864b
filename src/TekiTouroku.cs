/// <summary>
/// Builds this hero's data for other players (matches and ranking) and registers it once a round.
/// </summary>
public static class TekiTouroku
{
	public static TourokuHeroData MakeTourokuData()
	{
		SaveData save = SavableSingleton<SaveData>.Instance;
		HeroSaveData h = save.heroSaveData;
		CharaStatus s = Hero.s_hero.status;

		TourokuHeroData d = new TourokuHeroData();
		d.userId = save.playerSaveData.userId;
		d.heroName = CommonCanvas.s_CommonCanvas.girlMasterTable.All[h.girlNumber].Name_ja;
		d.level = s.level;
		for (int i = 0; i < d.statusList.Length; i++)
		{
			d.statusList[i] = (int)System.Math.Min(s.statusList[i], int.MaxValue);
			d.akuseList[i] = h.setAkuseNumberList[i];
			d.akusePlusAmountList[i] = d.akuseList[i] == -1 ? 0 : save.akuseSaveDataList[d.akuseList[i]].plusAmount;
		}
		d.bukiNumber = h.buki_number;
		d.bouguNumber = h.bougu_number;
		d.bukiPlusAmount = save.bukiSaveDataList[h.buki_number].plusAmount;
		d.bouguPlusAmount = save.bouguSaveDataList[h.bougu_number].plusAmount;
		d.girlNumber = h.girlNumber;
		d.gold = (int)System.Math.Min(save.moneyData.gold, int.MaxValue);
		return d;
	}

	// tourokuBoolInt is cleared by TengokuCanvas.DeleteSaveData at the start of each round.
	public static void Touroku()
	{
		if (SavableSingleton<SaveData>.Instance.tourokuBoolInt == 0)
		{
			MbaasManager.SendHeroData(MakeTourokuData());
			SavableSingleton<SaveData>.Instance.tourokuBoolInt = 1;
			SavableSingleton<SaveData>.Instance.Save();
		}
	}
}
