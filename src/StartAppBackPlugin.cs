/*
 * Loads a StartApp ad when the scene starts, and quits the application on Escape unless the
 * wrapper's onBackPressed returns true.
 */
using StartApp;
using UnityEngine;
public class StartAppBackPlugin : MonoBehaviour
{
    private void Start()
    {
        StartAppWrapper.loadAd();
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && !StartAppWrapper.onBackPressed(gameObject.name))
        {
            this.exit();
        }
    }

    private void exit()
    {
        Application.Quit();
    }
}
