using UnityEngine;
using UnityEngine.UI;

public class animationscript : MonoBehaviour
{
    public Image PlayLight;

    /// <summary>
    /// Lights the play button to full alpha.
    /// </summary>
    public void PlayButtonLight()
    {
        Color c = PlayLight.color;
        c.a = 1f;
        PlayLight.color = c;
    }
}
