/*
 * Loads the "menu" scene through AutoFade, with black as the fade colour.
 */
using UnityEngine;

public class ExitToMenu : MonoBehaviour {

	public void ExitToMainMenu()
    {      
        AutoFade.LoadLevel("menu", 0.5f, 1, Color.black);     
    }

}
