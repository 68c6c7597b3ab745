/*
 * Switches the HUD between the game screen and a health-pack screen. Lazy lookup returns null when
 * no UIController exists in the scene.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
    private static UIController instance;

    public GameObject gameScreen;

    public GameObject healthPackScreen;
    public StatBar healthPackScreenBar;

    public GameObject health;
    public GameObject energy;

    public static UIController Instance
    {
        get
        {
            if(instance == null)
            {
                instance = FindObjectOfType<UIController>();
            }

            return instance;
        }
    }

    /// <summary>
    /// on shows the pack screen and hides the game screen. isHealth shows either the health element
    /// or the energy element, never both.
    /// </summary>
    public void HealthPackScreen(bool on, bool isHealth)
    {
        gameScreen.SetActive(!on);
        healthPackScreen.SetActive(on);
        health.SetActive(isHealth);
        energy.SetActive(!isHealth);
    }

    public void HealthPackBar(float fillAmount)
    {
        // The value is passed to the bar unchanged, with no clamping here.
        healthPackScreenBar.fillAmount = fillAmount;
    }
}
