/*
 * Opens the restart panel of the scene's TengokuCanvas when an object tagged Hero hits this 2D
 * collider.
 */
using UnityEngine;

public class ReStart : MonoBehaviour
{
    void Start()
    {

    }
    private void OnCollisionEnter2D(Collision2D col)
    {

        if (col.gameObject.tag == "Hero")
        {
            FindObjectOfType<TengokuCanvas>().OpenReStartPanel();
        }
    }


}
