/*
 * Init shows a map name on this panel and in the header, and SelfClose hides the panel again.
 */
using UnityEngine;
using UnityEngine.UI;
public class LogoPanel : MonoBehaviour
{

    public Text mapNameText;

    public void Init(string mapName)
    {
        mapNameText.text = mapName;
        Header.s_header.SetMapNameText(mapName);
        gameObject.SetActive(true);
    }
    public void SelfClose()
    {
        gameObject.SetActive(false);
    }
}
