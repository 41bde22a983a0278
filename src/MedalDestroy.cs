/*
 * On start, loads the clip "<Language>/<count>" from Resources (for example "eng/3") and plays it
 * if sound is on. Clicks are ignored while that clip plays; after it finishes, a click asks the
 * GameController for the next bubble and destroys the medal.
 */
using UnityEngine;

public class MedalDestroy : MonoBehaviour {
    private GameObject gameControllerObject;
    private GameController gameController;
    private AudioSource audioNumber;

    void Start()
    {
        gameControllerObject = GameObject.Find("GameController");
        gameController = gameControllerObject.GetComponent<GameController>();
        audioNumber = gameObject.AddComponent<AudioSource>();
        audioNumber.clip = (AudioClip)Resources.Load(gameController.Language + "/" + gameController.count);
        audioNumber.loop = false;
        if (gameController.soundState == "on")
        {
            audioNumber.Play();
        }
    }

    void OnMouseDown()
    {        
        // The empty branch swallows clicks made while the number clip is still playing, so the
        // next bubble can't be requested early.
        if (audioNumber.isPlaying)
        {
        }
        else
        {
            gameController.CreateNewBubble();
            Destroy(gameObject);
        }
    }
  
}
