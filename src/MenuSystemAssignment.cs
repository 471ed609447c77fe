/*
 * Holds the menu's two start buttons. A click hides the menu camera and canvas, shows the loading
 * ones, and raises the matching flag, which MenuSystem polls each frame. OnEnable attaches the
 * button listeners and OnDisable detaches them. Nothing here clears a flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuSystemAssignment : MonoBehaviour
{
    [HideInInspector]
    public bool startGameSpiralAssignment;
    [HideInInspector]
    public bool startGameStraightAssignment;
    /// <summary>
    /// Both buttons must be assigned before the object is enabled, because OnEnable and OnDisable
    /// use them directly.
    /// </summary>
    public Button straight;
    public Button spiral;
    public Camera menuCamera;
    public Camera loadingCamera;
    public Canvas menuCanvas;
    public Canvas loadingCanvas;

    /// <summary>
    /// Runs on every enable; OnDisable takes the listeners off again, so each button keeps one.
    /// </summary>
    public void OnEnable()
    {
        straight.onClick.AddListener(StraightTunnel);
        spiral.onClick.AddListener(SpiralTunnel);
    }

    public void OnDisable()
    {
        straight.onClick.RemoveListener(StraightTunnel);
        spiral.onClick.RemoveListener(SpiralTunnel);
    }

    public void StraightTunnel()
    {
        // The two start methods do the same camera and canvas swap and differ only in which flag
        // they set, so both flags can end up true if both buttons are clicked.
        this.menuCamera.gameObject.SetActive(false);
        this.loadingCamera.gameObject.SetActive(true);
        this.menuCanvas.gameObject.SetActive(false);
        this.loadingCanvas.gameObject.SetActive(true);
        startGameStraightAssignment = true;
    }

    public void SpiralTunnel()
    {
        this.menuCamera.gameObject.SetActive(false);
        this.loadingCamera.gameObject.SetActive(true);
        this.menuCanvas.gameObject.SetActive(false);
        this.loadingCanvas.gameObject.SetActive(true);
        startGameSpiralAssignment = true;
    }
}
