using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The spiral scene's menu panel. It starts the run that the menu scene chose, and shows itself
/// again with the distance when the run ends.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public Player player;
    public Text distanceLabel;

    // Start runs before Player's first Update, which needs the current pipe.
    public void Start()
    {
        if (MenuSystem.menuSystem.startGameSpiral)
        {
            MenuSystem.menuSystem.startGameSpiral = false;
            gameObject.SetActive(false);
            player.StartGame();
        }
    }

    public void EndGame(float distanceTraveled)
    {
        distanceLabel.text = (int)distanceTraveled + " m";
        gameObject.SetActive(true);
    }
}
