/*
 * Keeps one menu object alive across scene loads and copies the straight or spiral start choice
 * from the scene's MenuSystemAssignment into its own flags. Awake keeps only the first instance,
 * and Update reads the choice each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuSystem : MonoBehaviour
{
    /// <summary>
    /// The first instance; any later copy destroys its own game object in Awake.
    /// </summary>
    public static MenuSystem menuSystem;
    [HideInInspector]
    public MenuSystemAssignment menuSystemAssignment;

    public bool startGameSpiral;
    public bool startGameStraight;

    public void OnEnable()
    {

    }

    public void Awake()
    {
        // Runs before the duplicate check, so even a copy about to be destroyed needs this object
        // in the scene.
        menuSystemAssignment = GameObject.Find("MenuSystemAssignment").GetComponent<MenuSystemAssignment>();
        if (menuSystem)
        {
            Destroy(this.gameObject);
        }
        else
        {
            menuSystem = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            // Looked up again every frame in scene 0, because reloading the menu scene brings a
            // new assignment object.
            menuSystemAssignment = GameObject.Find("MenuSystemAssignment").GetComponent<MenuSystemAssignment>();
        }
        if (menuSystemAssignment != null)
        {
            // These flags are only ever set here; the run that reads one clears it.
            if (menuSystemAssignment.startGameStraightAssignment)
            {
                startGameStraight = true;
            }
            if (menuSystemAssignment.startGameSpiralAssignment)
            {
                startGameSpiral = true;
            }
        }
    }
}
