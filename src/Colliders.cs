/*
 * Sets cameraMovement.generate to true when an object tagged Player leaves this trigger.
 */
using UnityEngine;

public class Colliders : MonoBehaviour
{
    public CameraMovement cameraMovement;

    public void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            cameraMovement.generate = true;   
        }
    }
}
