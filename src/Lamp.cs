/*
 * Switches the lamp on and off and plays a click sound when the GameController's sound is on. The
 * public state flag mirrors the animator's "lighton" bool, and GameController's RestoreVase sets
 * both to off directly.
 */
using UnityEngine;

public class Lamp : MonoBehaviour
{

    private GameObject gameControllerObject;
    private GameController gameController;

    public bool state;

    public Animator anim;

    public void LightToggle()
    {
        gameControllerObject = GameObject.Find("GameController");
        gameController = gameControllerObject.GetComponent<GameController>();

        if (gameController.soundState == "on")
        {
            audio.Play();
        }

        // Flipping state together with the animator bool keeps the two matched, so every call
        // reverses the last one.
        if (!state)
        {
            anim.SetBool("lighton", true);
            state = true;
        }
        else
        {
            anim.SetBool("lighton", false);
            state = false;
        }
    }
}
