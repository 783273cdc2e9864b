[System.Serializable]
public class PlayerSaveData
{
    public int totalEnemyCount;
    public int totalBossCount;
    public int totalBattleCount;
    public int maxLevel;
    public int roundGameCount;
    public int revireBoolInt;
    // Made once with the new save; MbaasManager.DataCheck bans ids over 20 characters.
    public string userId = PasswordGenerator.GeneratePassword(20);
}
