/*
 * On start, writes the GameController's count into this object's TextMesh, showing the value count
 * has at the moment this object starts.
 */
using UnityEngine;

public class GetNumberInBubble : MonoBehaviour
{

    private GameObject gameControllerObject;
    private GameController gameController;
    
    void Start()
    {
        gameControllerObject = GameObject.Find("GameController");
        gameController = gameControllerObject.GetComponent<GameController>();
        gameObject.GetComponent<TextMesh>().text = gameController.count.ToString();
    }
    
}
