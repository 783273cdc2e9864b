using UnityEngine;

/// <summary>
/// The endless floor's master; draws the drop item for MugenChangeLine.
/// </summary>
public class MugenGameMaster : MonoBehaviour
{
	public static MugenGameMaster s_mugenGameMaster;

	void Awake()
	{
		s_mugenGameMaster = this;
	}

	// syurui 0 buki, 1 bougu, otherwise akuse.
	public int SelectMugenGatya(int syurui)
	{
		if (syurui == 0)
		{
			return Random.Range(0, CommonCanvas.s_CommonCanvas.bukiMasterTable.All.Count);
		}
		if (syurui == 1)
		{
			return Random.Range(0, CommonCanvas.s_CommonCanvas.bouguMasterTable.All.Count);
		}
		return Random.Range(0, CommonCanvas.s_CommonCanvas.akuseMasterTable.All.Count);
	}
}
