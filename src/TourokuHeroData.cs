/*
 * Plain record of one hero's values as sent to and read from the cloud tables.
 */
using UnityEngine;

public class TourokuHeroData {
	
	public int bukiNumber;
	public int bouguNumber;
	public int bukiPlusAmount;
	public int bouguPlusAmount;
	public int girlNumber;
	public int gold;
	public int level = 1;
	public int[] statusList = new int[5];
	/// <summary>
	/// Each of the five akuse slots starts at -1; DataCheck caps only from above, so -1 passes
	/// through.
	/// </summary>
	public int[] akuseList = new int[]{-1, -1, -1, -1, -1};
	public int[] akusePlusAmountList = new int[5];
	public string heroName;
	public string serihu;

	public string userId = string.Empty;//プレイヤー自身識別用
}
