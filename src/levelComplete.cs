/*
 * Calls gameManager.levelComplete when a collider tagged Player enters this object's trigger.
 */
using UnityEngine;
public class levelComplete : MonoBehaviour
{
    public gameManager gameManager;

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            this.gameManager.levelComplete();
        }
    }
}
