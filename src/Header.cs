/*
 * Writes the top bar's texts from the save and from callers. Awake sets the static s_header that
 * other code reaches it through. Start fills level, gold and crystal, days left and battle limit
 * from the save. The map name and recommended level change only through their setters, and heaven
 * shows dashes for days and limit. Start needs CommonCanvas.s_CommonCanvas to be set already,
 * because the day count reads it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The top bar, kept across scenes.
/// </summary>
public class Header : MonoBehaviour
{
    public static Header s_header;

    public Text levelText;
    public Text goldText;
    public Text crystalText;
    public Text endCountText;
    public Text battleLimitText;
    public Text mapNameText;
    public Text tekiseiLevelText;
    // Floor heroes got / all, set by GameMaster and GirlNPC.
    public Text newCharacterText;

    [HideInInspector]
    public int getCharaCount;
    [HideInInspector]
    public int allCharaCount;

    void Awake()
    {
        s_header = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        SetAllText();
    }

    public void SetLevelText(int level)
    {
        levelText.text = "Lv." + level;
    }

    public void SetMoneyText()
    {
        goldText.text = SavableSingleton<SaveData>.Instance.moneyData.gold + "G";
        crystalText.text = SavableSingleton<SaveData>.Instance.moneyData.crystal.ToString();
    }

    public void SetEndCountText()
    {
        // Days come from CommonCanvas.CalcEndCount, so extra days and accessory life days are
        // included.
        endCountText.text = "剩余" + CommonCanvas.s_CommonCanvas.CalcEndCount() + "日";
    }

    public void SetBattleLimitText(float limit)
    {
        // The limit is truncated, not rounded: 99.7 shows as 99.
        battleLimitText.text = "遇敌 " + (int)limit;
    }

    public void SetMapNameText(string mapName)
    {
        mapNameText.text = mapName;
    }

    public void SetTekiseiLevelText(int level)
    {
        tekiseiLevelText.text = "推荐Lv." + level;
    }

    /// <summary>
    /// Heaven has no days and no battle limit.
    /// </summary>
    public void SetTengokuText()
    {
        endCountText.text = "-";
        battleLimitText.text = "-";
    }

    public void SetAllText()
    {
        SetLevelText(SavableSingleton<SaveData>.Instance.heroSaveData.saveLevel);
        SetMoneyText();
        SetEndCountText();
        SetBattleLimitText(SavableSingleton<SaveData>.Instance.heroSaveData.battleLimit);
    }
}
