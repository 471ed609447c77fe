using UnityEngine;

/// <summary>
/// Sits on a barrier. The runs read touched to end the run and revive to offer a revive, and clear
/// both themselves.
/// </summary>
public class BarrierTouched : MonoBehaviour
{
    public bool touched = false;
    public bool revive = false;

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            touched = true;
            revive = true;
        }
    }
}
