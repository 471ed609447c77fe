/*
 * Fills each new pipe with two randomly chosen items. The first sits at the curve's start and the
 * second one curve segment further along, each centred on a random ring segment.
 */
using UnityEngine;

public class RandomPlacer : PipeItemGenerator
{
    public PipeItem[] itemPrefabs;

   
    public Player player;

    public override void GenerateItems(Pipe pipe)
    {
        float pillarDistance = pipe.CurveAngle / pipe.CurveSegmentCount;

        for (int i = 0; i < 2; i++)
        {   
            // random pilar up
            PipeItem item = Instantiate(itemPrefabs[Random.Range(0, itemPrefabs.Length)]);
            // Adding 0.5 centres the item in its segment. Example: 20 segments with index 3 gives
            // 3.5 × 18 = 63 degrees.
            float rot = (Random.Range(0, pipe.pipeSegmentCount) + .5f) * 360f / pipe.pipeSegmentCount;
            item.Position(pipe, i * pillarDistance, rot, i);
            

        }


    }
}
