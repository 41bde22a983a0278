/*
 * Opens the curtains by playing the top, right and left animations together. It plays the top
 * curtain's sound when sound is on and starts the game music when both sound and music are on. The
 * Rungame coroutine waits 0.8 s and then calls GameController.CreateNewBubble followed by
 * ResetAllGraphics.
 */
using UnityEngine;
using System.Collections;

public class TopCurtain : MonoBehaviour {
	
	GameObject gameControllerObject;
	GameController gameController;
	
	public GameObject CurtainRight;
	public GameObject CurtainLeft;
	public GameObject CurtainTop;
	
	public void TopCurtainOpen(){

		gameControllerObject=GameObject.Find("GameController");
		gameController=gameControllerObject.GetComponent<GameController>();

		CurtainTop.animation.Play("TopCurtainUP");
		CurtainRight.animation.Play("RightCurtain");
		CurtainLeft.animation.Play("LeftCurtain");
		
		if (gameController.soundState=="on") {
			CurtainTop.audio.Play();
		}
		
		StartCoroutine("Rungame");
		
		// The music starts immediately, not after the 0.8 s delay used for the first bubble.
		if (gameController.soundState=="on" && gameController.musicState=="on") {
			gameController.PlayGameMusic();
		}
		
	}
	
	IEnumerator Rungame() {
		
		yield return new WaitForSeconds(0.8f);
		
		gameController.CreateNewBubble();
		
		gameController.ResetAllGraphics();
		
	}
}
