using UnityEngine;
using UnityEngine.SceneManagement;
public class Quit : MonoBehaviour
{
    // This function is used to close the application
    public void CloseApplication()
    {
        // Does nothing in the Unity editor; only built players quit.
        Application.Quit();
    }
}
