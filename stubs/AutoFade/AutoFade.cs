// Stands in for AutoFade, the outside script that fades the screen while it loads a level. The fade is
// drawing, which the engine stand-in has none of: only the level is loaded.
using UnityEngine;

public class AutoFade : MonoBehaviour
{
    public static void LoadLevel(string levelName, float fadeOutTime, float fadeInTime, Color color)
    {
        Application.LoadLevel(levelName);
    }
}
