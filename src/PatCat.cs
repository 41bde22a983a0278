/*
 * Handles a tap on the menu cat. BlinkEyes hides the eyes of the cat named by
 * MenuController.catColor and plays this object's sound if sound is on and the sound is not
 * already playing. Every frame, Update shows that cat's eyes again whenever the sound is not
 * playing, so the eyes stay closed for as long as the clip plays.
 */
using UnityEngine;

public class PatCat : MonoBehaviour {

	public GameObject redEyes;
	public GameObject tigerEyes;
	
	public GameObject siamEyes;
	
	GameObject menuControllerObject;
	MenuController menuController;
	
	private string color;
	
	public void BlinkEyes(){
		menuControllerObject=GameObject.Find("MenuController");
		menuController=menuControllerObject.GetComponent<MenuController>();
		
		color=menuController.catColor;
		
		if (color=="red") {
			redEyes.SetActive(false);
		}
		
		if (color=="tiger") {
			tigerEyes.SetActive(false);
		}
		
		if (color=="siam") {
			siamEyes.SetActive(false);
		}
		
		if (menuController.soundState=="on" && !audio.isPlaying) {
			audio.Play();
		}
	}
	
	void Update(){
		
		// The controller is looked up by name every frame, so an object named "MenuController"
		// with that component must exist in the scene.
		menuControllerObject=GameObject.Find("MenuController");
		menuController=menuControllerObject.GetComponent<MenuController>();
		
		color=menuController.catColor;
		if (!audio.isPlaying) {
			if (color=="red") {
				redEyes.SetActive(true);
			}
			
			if (color=="tiger") {
				tigerEyes.SetActive(true);
			}
			
			if (color=="siam") {
				siamEyes.SetActive(true);
			}
			
		}
		
	}
	
}
