/*
 * Finds the scene object named "MenuController" on each call and runs ContinueGame(false) on its
 * MenuController component.
 */
using UnityEngine;

public class Easy : MonoBehaviour
{
    private GameObject menuControllerObject;
    private MenuController menuController;

   public void StartEasyGame()
    {
        menuControllerObject = GameObject.Find("MenuController");
        menuController = menuControllerObject.GetComponent<MenuController>();
        menuController.ContinueGame(false);
    }
}
