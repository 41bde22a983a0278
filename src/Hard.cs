/*
 * Does the same lookup as Easy, but passes true to ContinueGame, which is the only difference
 * between the two.
 */
using UnityEngine;

public class Hard : MonoBehaviour
{
    private GameObject menuControllerObject;
    private MenuController menuController;

    public void StartHardGame()
    {
        menuControllerObject = GameObject.Find("MenuController");
        menuController = menuControllerObject.GetComponent<MenuController>();
        menuController.ContinueGame(true);
    }
}
