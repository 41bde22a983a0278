/*
 * Selects the Siamese cat through MenuController.SetColor. It then plays the close animation on
 * the object named "Color layout" and deactivates that object 0.6 s later.
 */
using UnityEngine;
using System.Collections;

public class Siam : MonoBehaviour {
	
	
	GameObject menuControllerObject;
	GameObject ColorPanel;
	MenuController menuController;
	
	public void SelectColor(){
		menuControllerObject=GameObject.Find("MenuController");
		ColorPanel=GameObject.Find("Color layout");
		menuController=menuControllerObject.GetComponent<MenuController>();
		menuController.SetColor("siam");
		StartCoroutine("CloseColorPanel");
	}
	
	IEnumerator CloseColorPanel(){
		ColorPanel.animation.Play("ColorPanelClose");
		yield return new WaitForSeconds(0.6f);
		ColorPanel.SetActive(false);
	}
}
