/*
 * Spins the first child with the same distance bands as SinglePillarRotation, but about
 * Vector3.left, the opposite direction, at 35, 50, 55 or 70 degrees per second. Start needs an
 * object named Player that carries a Player component.
 */
using UnityEngine;

public class ThreePillarRotation : MonoBehaviour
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
        // Nothing rotates until distanceTraveled reaches 300; the band edges 600, 1000 and 1500
        // belong to the slower band below them.
        if (player.distanceTraveled >= 300 && player.distanceTraveled <= 600)
        {
            rotateSpeed = 35.0f;
            transform.GetChild(0).transform.Rotate(Vector3.left * rotateSpeed * Time.deltaTime);
        }
        else if (player.distanceTraveled > 600 && player.distanceTraveled <= 1000)
        {
            rotateSpeed = 50.0f;
            transform.GetChild(0).transform.Rotate(Vector3.left * rotateSpeed * Time.deltaTime);
        }
        else if (player.distanceTraveled > 1000 && player.distanceTraveled <= 1500)
        {
            rotateSpeed = 55.0f;
            transform.GetChild(0).transform.Rotate(Vector3.left * rotateSpeed * Time.deltaTime);
        }
        else if (player.distanceTraveled > 1500)
        {
            rotateSpeed = 70.0f;
            transform.GetChild(0).transform.Rotate(Vector3.left * rotateSpeed * Time.deltaTime);
        }
    }
}
