/*
 * A click on a bubble makes the GameController start the cat's jump toward it. A coroutine then
 * plays the pop sound if sound is on, spawns a medal and removes the bubble.
 */
using UnityEngine;
using System.Collections;

public class DestroyBubble : MonoBehaviour
{
    private GameObject gameControllerObject;
    private GameController gameController;

    void Start()
    {
        gameControllerObject = GameObject.Find("GameController");
        gameController = gameControllerObject.GetComponent<GameController>();
    }

    void OnMouseDown()
    {
        gameController.CatchBubble();
        StartCoroutine("PopBubble");
    }

    IEnumerator PopBubble()
    {
        if (gameController.soundState == "on")
        {
            audio.Play();
        }
        // The medal appears and the bubble is destroyed 0.4 seconds after the pop sound starts,
        // not on the click itself.
        yield return new WaitForSeconds(.4f);
        gameController.ShowMedal();
        Destroy(gameObject);
    }

}
