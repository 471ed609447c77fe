/*
 * Writes distance truncated to whole metres and speed rounded to two places: 12.7 gives "12 m",
 * 3.14159 gives "3.14 m/s".
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
    public Text distanceLabel;
    public Text velocityLabel;

    public void SetValues(float distanceTraveled, float velocity)
    {
        distanceLabel.text = (int)distanceTraveled + " m";
        velocityLabel.text = (float)System.Math.Round(velocity, 2) + " m/s";
    }
}
