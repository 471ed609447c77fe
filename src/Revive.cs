using UnityEngine;

/// <summary>
/// Shows the revive panel while avatarGO.revive is set, then shows the game-over object once the
/// countdown ends.
/// </summary>
public class Revive : MonoBehaviour
{
    public Avatar avatarGO;
    public GameObject revivePanel;
    public GameObject gameOver;
    public float countDown = 5.0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(avatarGO.revive)
        {
            revivePanel.SetActive(true);
            Timer();
        }
    }

    /// <summary>
    /// The countdown is never reset here. Once it passes zero, gameOver is activated every frame.
    /// </summary>
    public void Timer()
    {
        countDown -= Time.deltaTime;
        if(countDown <= 0)
        {
            gameOver.SetActive(true);
        }
    }

}
