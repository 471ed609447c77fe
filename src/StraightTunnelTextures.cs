/*
 * Cycles the material on three tunnel pieces over a 120-second loop: repeat counts seconds, and
 * each 30-second band applies one of four materials to the second child of each piece's first
 * child. Both lists come from the inspector and need at least three tunnels and four materials, or
 * the indexing throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class StraightTunnelTextures : MonoBehaviour
{
    public CameraMovement camMovPlayer;

    public List<Material> myMaterials = new List<Material>();
    public List<GameObject> myTunnels = new List<GameObject>();

    /// <summary>
    /// Starting at 0.1, the first band lasts about 29.9 seconds, on the first pass only.
    /// </summary>
    public float repeat = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Bands run in order within one frame, so a block that pushes repeat over its upper bound
        // lets the next block run too; e.g. 29.99 plus 0.02 gives 30.01, and material 1 replaces
        // material 0 in the same frame.
        if (repeat >= 0 && repeat <= 30)
        {
            myTunnels[0].transform.GetChild(0).transform.GetChild(1)
                        .gameObject.GetComponent<MeshRenderer>().material = myMaterials[0];

            myTunnels[1].transform.GetChild(0).transform.GetChild(1)
                        .gameObject.GetComponent<MeshRenderer>().material = myMaterials[0];

            myTunnels[2].transform.GetChild(0).transform.GetChild(1)
                        .gameObject.GetComponent<MeshRenderer>().material = myMaterials[0];
            repeat += Time.deltaTime;
        }

        if (repeat > 30 && repeat <= 60)
        {
            myTunnels[0].transform.GetChild(0).transform.GetChild(1)
                        .gameObject.GetComponent<MeshRenderer>().material = myMaterials[1];

            myTunnels[1].transform.GetChild(0).transform.GetChild(1)
                        .gameObject.GetComponent<MeshRenderer>().material = myMaterials[1];

            myTunnels[2].transform.GetChild(0).transform.GetChild(1)
                        .gameObject.GetComponent<MeshRenderer>().material = myMaterials[1];
            repeat += Time.deltaTime;
        }

        if (repeat > 60 && repeat <= 90)
        {
            myTunnels[0].transform.GetChild(0).transform.GetChild(1)
                        .gameObject.GetComponent<MeshRenderer>().material = myMaterials[2];

            myTunnels[1].transform.GetChild(0).transform.GetChild(1)
                        .gameObject.GetComponent<MeshRenderer>().material = myMaterials[2];

            myTunnels[2].transform.GetChild(0).transform.GetChild(1)
                        .gameObject.GetComponent<MeshRenderer>().material = myMaterials[2];
            repeat += 1f * Time.deltaTime;
        }

        if (repeat > 90 && repeat <= 120)
        {
            myTunnels[0].transform.GetChild(0).transform.GetChild(1)
                        .gameObject.GetComponent<MeshRenderer>().material = myMaterials[3];

            myTunnels[1].transform.GetChild(0).transform.GetChild(1)
                        .gameObject.GetComponent<MeshRenderer>().material = myMaterials[3];

            myTunnels[2].transform.GetChild(0).transform.GetChild(1)
                        .gameObject.GetComponent<MeshRenderer>().material = myMaterials[3];
            repeat += 1f * Time.deltaTime;
        }

        // Set to 0 rather than reduced by 120, so any overshoot is dropped and the loop starts
        // again with material 0.
        if (repeat >= 120)
        {
            repeat = 0;
        }
    }
}
