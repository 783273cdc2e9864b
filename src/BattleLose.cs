using UnityEngine;

/// <summary>
/// The lose screen. Its revive button calls BattlePanel.Hukkatu and its close button
/// BattlePanel.SelfClose.
/// </summary>
public class BattleLose : MonoBehaviour
{
	public void Init()
	{
		gameObject.SetActive(true);
	}
}
