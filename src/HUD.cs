/*
 * Fades in the victory image after a short delay, then loads the main menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
    public Image victoryImg;

    public void Victory()
    {
        StartCoroutine(FadeVictory());
    }

    private IEnumerator FadeVictory()
    {
        yield return new WaitForSeconds(1.5f);
        // Alpha rises by 0.1 every tenth of a second, so from fully transparent it takes about one
        // second.
        while (victoryImg.color.a<1)
        {
            victoryImg.color += new Color(0, 0, 0, 0.1f);
            yield return new WaitForSeconds(.1f);
        }

        yield return new WaitForSeconds(3f);
        GameManager.LoadScene("MainMenu");
    }
}
