/*
 * Start calls an ad routine at most once per app run, when the privacy check returns false,
 * guarded by the static first flag. OpenGameScene shows the loading canvas, plays a sound and
 * loads the "Load" scene asynchronously.
 */
using UnityEngine;
using Welletec.Singleton;

using UnityEngine.SceneManagement;

public class TitleMaster : MonoBehaviour
{

    public AudioSource sousu;
    public GameObject loadCanvas;
    public static bool first = true;
    private void Start()
    {
        if (!Welletec8CoreModel.ShowPrivacy()&& first)
        {
            SingletonMono<Welletec8ADS>.Instance.DoPRADS();
            first = false;
        }
    }
    public void OpenGameScene()
    {
        loadCanvas.SetActive(true);
        sousu.Play();
        SceneManager.LoadSceneAsync("Load");
    }
}
