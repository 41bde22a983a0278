/*
 * Plays the "Horse" animation when triggered. If the GameController's sound is on, it plays this
 * object's audio only when that audio isn't already playing, so repeated taps don't restart it.
 */
using UnityEngine;

public class Horse : MonoBehaviour {

    private GameObject gameControllerObject;
    private GameController gameController;

    public void ShakeHorse()
    {
        gameControllerObject = GameObject.Find("GameController");
        gameController = gameControllerObject.GetComponent<GameController>();

        animation.Play("Horse");

        if (gameController.soundState == "on")
        {
            if (!audio.isPlaying)
            {
                audio.Play();
            }
        }
    }

}
