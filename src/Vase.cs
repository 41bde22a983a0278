/*
 * Breaks the vase by playing its "Vase" animation at speed 1 and, when sound is on, the sound on
 * the VaseSound object.
 */
using UnityEngine;
using System.Collections;

public class Vase : MonoBehaviour {
	
	public GameObject vase;
	public GameObject vaseBroken;
	public GameObject VaseSound;
	
	GameObject gameControllerObject;
	GameController gameController;

	public void BrakeVase(){
		StartCoroutine("Shatter");
	}
	
	IEnumerator Shatter(){
		gameControllerObject=GameObject.Find("GameController");
		gameController=gameControllerObject.GetComponent<GameController>();

		animation.Play("Vase");
		animation["Vase"].speed = 1;
		
		if (gameController.soundState=="on") {
			VaseSound.audio.Play();
		}
		
		// The intact model stays visible for 0.4 s of the animation before the broken one replaces
		// it.
		yield return new WaitForSeconds(0.4f);
		vase.SetActive(false);
		vaseBroken.SetActive(true);
		
	}
}
