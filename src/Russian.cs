/*
 * Switches the menu to Russian by calling SetLanguage("rus"), which also saves the choice to
 * PlayerPrefs.
 */
using UnityEngine;

public class Russian : MonoBehaviour {

		GameObject menuControllerObject;
		MenuController menuController;
		public void SelectLanguage(){
			menuControllerObject=GameObject.Find("MenuController");
			menuController=menuControllerObject.GetComponent<MenuController>();
			menuController.SetLanguage("rus");
		}
}
