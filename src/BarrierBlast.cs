/*
 * Breaks a barrier apart when an object tagged "TheCollider" enters this trigger. OnTriggerEnter
 * spawns a copy of the first broken-barrier prefab into slot 0 of BarrierBroken, gives it the hit
 * object's position and rotation, and sets collide1. On the next Update, the first eight children
 * of that copy get an explosion force, the original object is hidden, and collide1 is cleared so
 * this runs once per hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarrierBlast : MonoBehaviour
{
    public GameObject replaceItem;

    
    public bool collide1 = false;
    public bool barrier1 = false;
    public bool barrier3 = false;
    public Vector3 barrier1Pos;
    public Vector3 barrier1Rot;

    public List<GameObject> BarrierBrokenInstantiate = new List<GameObject>();
    public List<GameObject> BarrierBroken = new List<GameObject>();
    public List<Rigidbody> rb = new List<Rigidbody>();

    public float explosionForce = 10f;
    public float explosionRadius = 2f;

    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "TheCollider")
        {

            // Assigning by index needs BarrierBroken to already hold at least one entry, because
            // the list indexer does not add elements.
            BarrierBroken[0] = Instantiate(BarrierBrokenInstantiate[0], BarrierBrokenInstantiate[0].transform.position, BarrierBrokenInstantiate[0].transform.rotation);

            replaceItem = col.gameObject;

            barrier1Pos = col.gameObject.transform.position;
            BarrierBroken[0].transform.position = barrier1Pos;
            barrier1Rot = col.gameObject.transform.eulerAngles;
            BarrierBroken[0].transform.eulerAngles = barrier1Rot;
            collide1 = true;


        }


    }
   


    private void Start()
    {
        BarrierBroken[0] = null;
    }

    private void Update()
    {
        if (collide1 == true)
        {
            // Assumes the broken copy has at least eight children with Rigidbodies and that
            // BarrierBroken holds a second entry, whose position is the blast centre. rb grows by
            // eight on every hit.
            for (int s = 0; s < (8); s++)
            {
                rb.Add(BarrierBroken[0].transform.GetChild(s).gameObject.GetComponent<Rigidbody>());
                rb[rb.Count - 1].AddExplosionForce(explosionForce, BarrierBroken[1].transform.position, explosionRadius);
            }

            replaceItem.SetActive(false);
            
            barrier1 = true;
           
            collide1 = false;
        }

    }
}
