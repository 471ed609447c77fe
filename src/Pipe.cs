using UnityEngine;

/// <summary>
/// One curved piece of tube. Its centre of curvature is its own origin: the tube starts at
/// (0, CurveRadius, 0) and bends CurveAngle degrees about its z axis.
/// </summary>
public class Pipe : MonoBehaviour
{
    public int pipeSegmentCount;
    public float ringDistance;
    public float minCurveRadius;
    public float maxCurveRadius;
    public int minCurveSegmentCount;
    public int maxCurveSegmentCount;
    public PipeItemGenerator[] generators;

    private float curveRadius;
    private int curveSegmentCount;
    private float curveAngle;
    private float relativeRotation;

    public float CurveRadius
    {
        get { return curveRadius; }
    }

    public float CurveAngle
    {
        get { return curveAngle; }
    }

    public int CurveSegmentCount
    {
        get { return curveSegmentCount; }
    }

    public float RelativeRotation
    {
        get { return relativeRotation; }
    }

    /// <summary>
    /// Picks a new curve, a turn against the pipe before it of whole ring segments, and new items.
    /// </summary>
    public void Generate()
    {
        curveRadius = Random.Range(minCurveRadius, maxCurveRadius);
        curveSegmentCount = Random.Range(minCurveSegmentCount, maxCurveSegmentCount + 1);
        // Each curve segment is ringDistance long on the curve's centre line.
        curveAngle = ringDistance * curveSegmentCount * 360f / (2f * Mathf.PI * curveRadius);
        relativeRotation = Random.Range(0, pipeSegmentCount) * 360f / pipeSegmentCount;

        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        generators[Random.Range(0, generators.Length)].GenerateItems(this);
    }

    /// <summary>
    /// Places this pipe at the end of the given one, turned by RelativeRotation around the tube.
    /// </summary>
    public void AlignWith(Pipe pipe)
    {
        Quaternion end = pipe.transform.localRotation * Quaternion.Euler(0f, 0f, -pipe.curveAngle);
        transform.localRotation = end * Quaternion.Euler(relativeRotation, 0f, 0f);
        transform.localPosition = pipe.transform.localPosition + end * new Vector3(0f, pipe.curveRadius, 0f)
            - transform.localRotation * new Vector3(0f, curveRadius, 0f);
    }
}
