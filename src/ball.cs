/*
 * Plays the "Ball" animation on call, plus its own sound when GameController's soundState is "on"
 * and the sound is not already playing.
 */
using UnityEngine;

public class ball : MonoBehaviour {

	GameObject gameControllerObject;
	GameController gameController;
	
	public void RollBall(){
		gameControllerObject=GameObject.Find("GameController");
		gameController=gameControllerObject.GetComponent<GameController>();

		animation.Play("Ball");
		
		if (gameController.soundState=="on" && !audio.isPlaying) {
			audio.Play();
		}
	}
}
