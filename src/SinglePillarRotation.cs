/*
 * Spins this object's first child about its local x axis at a speed stepped by the Player's
 * distanceTraveled, with the Player found by object name at Start.
 */
using UnityEngine;

public class SinglePillarRotation : MonoBehaviour
{
    //how fast we spin
    public float rotateSpeed = 25.0f;

    //reference to rotater object on child
    private Transform rotater;
    public Player player;

    void Awake()
    {
        rotater = transform.GetChild(0);
    }

    public void Start()
    {
        player = GameObject.Find("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        // Below 300 no band matches and the child stays still; at 700, for example, it turns 50
        // degrees per second. Distances of exactly 300 and 600 fall into the 35-degree band.
        if (player.distanceTraveled>=300 && player.distanceTraveled <=600)
        {
            rotateSpeed = 35.0f;
            transform.GetChild(0).transform.Rotate(Vector3.right * rotateSpeed * Time.deltaTime);
        }
        else if (player.distanceTraveled>600 && player.distanceTraveled <=1000)
        {
            rotateSpeed = 50.0f;
            transform.GetChild(0).transform.Rotate(Vector3.right * rotateSpeed * Time.deltaTime);
        }else if (player.distanceTraveled> 1000 && player.distanceTraveled <= 1500)
        {
            rotateSpeed = 55.0f;
            transform.GetChild(0).transform.Rotate(Vector3.right * rotateSpeed * Time.deltaTime);
        }else if(player.distanceTraveled>1500)
        {
            rotateSpeed = 70.0f;
            transform.GetChild(0).transform.Rotate(Vector3.right * rotateSpeed * Time.deltaTime);
        }

    }
}
