/*
 * Button handler that finds the "MenuController" object on each call and asks it to toggle the
 * language list.
 */
using UnityEngine;

public class LanguagesOpenTouch : MonoBehaviour {

    private GameObject menuControllerObject;
    private MenuController menuController;

    public void TapOnLanguagesOpen()
    {
        menuControllerObject = GameObject.Find("MenuController");
        menuController = menuControllerObject.GetComponent<MenuController>();
        menuController.LanguagesToggle();
    }
}
