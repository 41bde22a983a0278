/*
 * Turns the TV on or off with each call by setting the animator's "tvon" flag. When sound is on,
 * it also plays or stops this object's sound.
 */
using UnityEngine;

public class Tv : MonoBehaviour {

	GameObject gameControllerObject;
	GameController gameController;
	
	private bool state;
	
	public Animator anim;
	
	public void TvToggle(){
		gameControllerObject=GameObject.Find("GameController");
		gameController=gameControllerObject.GetComponent<GameController>();

		if (!state) {
			anim.SetBool("tvon", true);
			if (gameController.soundState=="on") {
				audio.Play();
			}
			state=true;
		}
		else {
			anim.SetBool("tvon", false);
			if (gameController.soundState=="on") {
				audio.Stop();
			}
			state=false;
		}
		
		
	}

	void Update(){
		gameControllerObject=GameObject.Find("GameController");
		gameController=gameControllerObject.GetComponent<GameController>();
		// Every frame, once the clip is not playing while sound is on, the TV is switched off and
		// state is reset, so the next tap turns it on again.
		if (gameController.soundState=="on" && !audio.isPlaying) {
			anim.SetBool("tvon", false);
			state=false;
		}
	}
}
