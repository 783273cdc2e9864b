/*
 * Deactivates its own game object whenever SelfClose is called.
 */
using UnityEngine;

public class HitEffect : MonoBehaviour
{
    public void SelfClose()
    {
        gameObject.SetActive(false);
    }

}
