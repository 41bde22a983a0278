/*
 * Plays the "Pyramid" animation on call, plus its own sound when GameController's soundState is
 * "on" and the sound is not already playing.
 */
using UnityEngine;

public class Pyramid : MonoBehaviour {
	
	GameObject gameControllerObject;
	GameController gameController;

	public void JumpPyramid(){
		gameControllerObject=GameObject.Find("GameController");
		gameController=gameControllerObject.GetComponent<GameController>();

		animation.Play("Pyramid");
		
		if (gameController.soundState=="on" && !audio.isPlaying) {
			audio.Play();
		}
	}
}
