/// <summary>
/// The values of one fight, computed by BattlePanel.BattleStatusInit.
/// </summary>
public class BattleStatus
{
	public long heroAtk;
	public long enemyAtk;
	public long petAtk;
	// Percent chances.
	public float heroCritical;
	public float enemyCritical;
	// Multipliers of a critical hit.
	public float heroCriRate;
	public float enemyCriRate;
}
