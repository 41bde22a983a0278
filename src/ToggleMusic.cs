/*
 * Forwards a tap to MenuController.MusicToggle, which flips the music flag, updates its icon and
 * saves the new state.
 */
using UnityEngine;

public class ToggleMusic : MonoBehaviour {
	
	GameObject menuControllerObject;
	MenuController menuController;
	
	public void MusicOnOff(){
		menuControllerObject=GameObject.Find("MenuController");
		menuController=menuControllerObject.GetComponent<MenuController>();
		menuController.MusicToggle();
	}
}
