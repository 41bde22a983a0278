/*
 * Passes the typed name to MenuController.SetPlayerName and hides the name overlay, but only when
 * the input text is not empty. Otherwise the dialog stays open.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetNameDoneBTN : MonoBehaviour {

	GameObject menuControllerObject;
	MenuController menuController;
	
	public GameObject NameOverlay;
	public Text InputField;
	
	public void CloseNameDialog(){
		menuControllerObject=GameObject.Find("MenuController");
		menuController=menuControllerObject.GetComponent<MenuController>();
		if (InputField.text!=string.Empty) {
			menuController.SetPlayerName(InputField.text);
			NameOverlay.SetActive(false);
		}
	}
}
