/*
 * Plays the "Frame" animation when triggered. If the GameController's sound is on, it plays this
 * object's audio only when that audio isn't already playing, so repeated taps don't restart it.
 */
using UnityEngine;

public class Frame : MonoBehaviour {

    private GameObject gameControllerObject;
    private GameController gameController;

    public void ShakeFrame()
    {
        gameControllerObject = GameObject.Find("GameController");
        gameController = gameControllerObject.GetComponent<GameController>();

        animation.Play("Frame");

        if (gameController.soundState == "on")
        {
            if (!audio.isPlaying)
            {
                audio.Play();
            }            
        }
       
    }

}
