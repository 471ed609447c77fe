using UnityEngine;

/// <summary>
/// An obstacle on a pipe, placed by the generators.
/// </summary>
public class PipeItem : MonoBehaviour
{
    /// <summary>
    /// Puts the item curveRotation degrees along the pipe's curve and ringRotation degrees around
    /// the tube. The index in the placer's loop is not needed here.
    /// </summary>
    public void Position(Pipe pipe, float curveRotation, float ringRotation, int index)
    {
        transform.SetParent(pipe.transform, false);
        Quaternion along = Quaternion.Euler(0f, 0f, -curveRotation);
        transform.localPosition = along * new Vector3(0f, pipe.CurveRadius, 0f);
        transform.localRotation = along * Quaternion.Euler(ringRotation, 0f, 0f);
    }
}
