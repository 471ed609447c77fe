/*
 * Scrolls three tunnel pieces toward negative z at a fixed rate and moves each one far forward
 * once it passes its own threshold, so the pieces keep cycling past the viewer. Start loads the
 * three inspector references into the list in order, and FixedUpdate and generateTunnel index them
 * as 0, 1 and 2. FixedUpdate sets tunnelSwitchNo to the piece that crossed and calls
 * generateTunnel, which jumps that piece ahead and advances the number.
 */
using System.Collections.Generic;
using UnityEngine;

public class TunnelAnimation : MonoBehaviour
{
    public Camera camera;
    public GameObject tunnel2;
    public GameObject tunnel1;
    public float speed = 1.5f;

    public GameObject tunnel3;

    /// <summary>
    /// Start appends the three pieces, so any entries already present from the inspector would push
    /// them off indices 0 to 2.
    /// </summary>
    public List<GameObject> tunnel = new List<GameObject>();
    public int tunnelSwitchNo = 1;

    public void Start()
    {
        tunnel.Add(tunnel1);
        tunnel.Add(tunnel2);
        tunnel.Add(tunnel3);
    }

    public void FixedUpdate()
    {
        //TUNNEL MOVEMENT
        Vector3 tunnelPos = tunnel[0].transform.position;
        // In FixedUpdate deltaTime is the fixed step; at speed 1.5 and a 0.02 s step each piece
        // moves 0.03 per tick.
        tunnelPos.z -= speed * Time.deltaTime;
        tunnel[0].transform.position = tunnelPos;

        Vector3 tunnelPos2 = tunnel[1].transform.position;
        tunnelPos2.z -= speed * Time.deltaTime;
        tunnel[1].transform.position = tunnelPos2;

        Vector3 tunnelPos3 = tunnel[2].transform.position;
        tunnelPos3.z -= speed * Time.deltaTime;
        tunnel[2].transform.position = tunnelPos3;

        // Each piece has its own threshold, and tunnelSwitchNo points generateTunnel at the piece
        // that crossed it.
        if (tunnel[0].transform.position.z < -380f)
        {
            tunnelSwitchNo = 1;
            generateTunnel();
        }
        if (tunnel[1].transform.position.z < -1400f)
        {
            tunnelSwitchNo = 2;
            generateTunnel();
        }
        if (tunnel[2].transform.position.z < -1470f)
        {
            tunnelSwitchNo = 3;
            generateTunnel();
        }

    }

    

    //GENERATE TUNNEL
    public void generateTunnel()
    {
        switch (tunnelSwitchNo)
        {
            case 1:
                Vector3 tunnelPos = tunnel[0].transform.position;
                // Piece 0 jumps 2930 and the other two 2900; e.g. piece 1 just under -1400 lands
                // near 1500.
                tunnelPos.z += 2930;
                tunnel[0].transform.position = tunnelPos;
                tunnelSwitchNo = 2;
                break;
            case 2:
                Vector3 tunnelPos2 = tunnel[1].transform.position;
                tunnelPos2.z += 2900;
                tunnel[1].transform.position = tunnelPos2;
                tunnelSwitchNo = 3;
                break;
            case 3:
                Vector3 tunnelPos3 = tunnel[2].transform.position;
                tunnelPos3.z += 2900;
                tunnel[2].transform.position = tunnelPos3;
                tunnelSwitchNo = 1;
                break;
            default:
                Debug.Log("Print nothing.");
                break;
        }
    }
}
