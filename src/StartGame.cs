/*
 * Calls MenuController.StartNewGame, which clears the name, resets the cat to red and shows the
 * name dialog.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	
	GameObject menuControllerObject;
	MenuController menuController;
	
	public void OpenNameDialog(){
		menuControllerObject=GameObject.Find("MenuController");
		menuController=menuControllerObject.GetComponent<MenuController>();
		menuController.StartNewGame();
	}
}
