/*
 * Forwards a tap to MenuController.SettingToggle, which opens or closes the settings panel
 * depending on its current state.
 */
using UnityEngine;

public class SettingsOpenTouch : MonoBehaviour {
	
	GameObject menuControllerObject;
	MenuController menuController;
	
	public void TapOnSettingsOpen(){
		menuControllerObject=GameObject.Find("MenuController");
		menuController=menuControllerObject.GetComponent<MenuController>();
		menuController.SettingToggle();
	}
}
