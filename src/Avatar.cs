using UnityEngine;

/// <summary>
/// The runner's avatar in the spiral run. Touching an obstacle sets revive, which Player and Revive
/// read and clear.
/// </summary>
public class Avatar : MonoBehaviour
{
    public bool revive = false;

    public void OnTriggerEnter(Collider col)
    {
        revive = true;
    }
}
