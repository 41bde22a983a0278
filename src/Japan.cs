/*
 * Button handler that finds the "MenuController" object on each call and sets its language code to
 * "jap".
 */
using UnityEngine;

public class Japan : MonoBehaviour {

    private GameObject menuControllerObject;
    private MenuController menuController;

    public void SelectLanguage()
    {
        menuControllerObject = GameObject.Find("MenuController");
        menuController = menuControllerObject.GetComponent<MenuController>();
        menuController.SetLanguage("jap");
    }

}
