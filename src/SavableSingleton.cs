using LitJson;
using UnityEngine;

/// <summary>
/// One T kept as JSON in PlayerPrefs under the type's name.
/// </summary>
public class SavableSingleton<T> where T : SavableSingleton<T>, new()
{
    private static T s_instance;

    public static T Instance
    {
        get
        {
            if (s_instance == null)
            {
                string key = typeof(T).Name;
                s_instance = PlayerPrefs.HasKey(key) ? JsonMapper.ToObject<T>(PlayerPrefs.GetString(key)) : new T();
            }
            return s_instance;
        }
    }

    public void Save()
    {
        PlayerPrefs.SetString(typeof(T).Name, JsonMapper.ToJson(this));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Deletes the saved T, so the next Instance is a new one.
    /// </summary>
    public void Reset()
    {
        PlayerPrefs.DeleteKey(typeof(T).Name);
        s_instance = null;
    }
}
