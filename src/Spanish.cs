/*
 * Switches the menu to Spanish by calling SetLanguage("spa"), which also saves the choice to
 * PlayerPrefs.
 */
using UnityEngine;

public class Spanish : MonoBehaviour {
		
		GameObject menuControllerObject;
		MenuController menuController;
		public void SelectLanguage(){
			menuControllerObject=GameObject.Find("MenuController");
			menuController=menuControllerObject.GetComponent<MenuController>();
			menuController.SetLanguage("spa");
		}
}
