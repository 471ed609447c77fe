/*
 * Places one randomly chosen item at the start of each pipe, centred on a randomly picked ring
 * segment of that pipe.
 */
using UnityEngine;

public class SpiralPlacer : PipeItemGenerator
{
    public PipeItem[] itemPrefabs;

    public override void GenerateItems(Pipe pipe)
    {
        // The 0.5 offset centres the item within its segment. Example: 10 segments with index 2
        // gives 2.5 × 36 = 90 degrees.
        float currentSegment = Random.Range(0, pipe.pipeSegmentCount) + .5f;

        float coinDirection = Random.value < .5f ? 1f : -1f;

        // With only i = 0, the item's position along the curve is always 0.
        float pillarDistance = pipe.CurveAngle / pipe.CurveSegmentCount;

        for (int i = 0; i < 1; i++)
        {
            PipeItem item = Instantiate(itemPrefabs[Random.Range(0, itemPrefabs.Length)]);
            float rot = (currentSegment + i * coinDirection) * 360f / pipe.pipeSegmentCount;
            item.Position(pipe, i * pillarDistance, rot, i);
        }
    }
}
