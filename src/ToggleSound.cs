/*
 * Forwards a tap to MenuController.SoundToggle, which flips the sound flag and stops or restarts
 * audio accordingly.
 */
using UnityEngine;

public class ToggleSound : MonoBehaviour {
		
	GameObject menuControllerObject;
	MenuController menuController;
	
	public void SoundOnOff(){
		menuControllerObject=GameObject.Find("MenuController");
		menuController=menuControllerObject.GetComponent<MenuController>();
		menuController.SoundToggle();
	}
}
