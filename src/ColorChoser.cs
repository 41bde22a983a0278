/*
 * Opens the colour panel and, if the menu controller's soundState is "on", plays this object's
 * audio; the controller is looked up again on every call.
 */
using UnityEngine;

public class ColorChoser : MonoBehaviour
{

    public GameObject ColorPanel;
    private GameObject menuControllerObject;
    private MenuController menuController;

    public void ChooseColor()
    {
        menuControllerObject = GameObject.Find("MenuController");
        menuController = menuControllerObject.GetComponent<MenuController>();
        ColorPanel.SetActive(true);
        if (menuController.soundState == "on")
        {
            audio.Play();
        }
    }

}
