/*
 * Opens and closes the dialog panels held in MenuList by index, hiding the HUD while a panel is
 * open and showing it again when the panel closes.
 */
using UnityEngine;
public class menuManager1 : MonoBehaviour
{
    public GameObject[] MenuList;
    public GameObject Hud;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void LoadDialogBox(int index)
    {
        this.Hud.SetActive(false);
        if (GameObject.Find("Player"))
        {
        }
        this.MenuList[index].SetActiveRecursively(true);
    }

    public void UnLoadDialogBox(int index)
    {
        if (GameObject.Find("Player"))
        {
        }
        this.Hud.SetActive(true);
        this.MenuList[index].SetActiveRecursively(false);
    }
}
