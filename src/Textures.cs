/*
 * Swaps the shared material's main texture on a timer. repeat counts seconds, and each 30-second
 * slot from 0 to 450 selects the next of the first 15 list entries. The last entry covers 450 to
 * 510, after which repeat wraps to 0. Because the material itself changes, every renderer using it
 * switches together.
 */
using System.Collections.Generic;
using UnityEngine;

public class Textures : MonoBehaviour
{
    public Player player;
    public Material myMaterial;
    /// <summary>
    /// Needs at least 16 textures, indexes 0 to 15.
    /// </summary>
    public List<Texture> swirlyTextures = new List<Texture>();
    public float repeat = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each block adds frame time only inside its own slot, so a negative repeat matches none
        // and stays frozen; repeat 95, for example, lands in the 90 to 120 slot and shows index 3.
        if(repeat >= 0 && repeat <= 30)
        {
            myMaterial.mainTexture = swirlyTextures[0];
            repeat += Time.deltaTime;
        }

        if (repeat > 30 && repeat <= 60)
        {
            myMaterial.mainTexture = swirlyTextures[1];
            repeat += Time.deltaTime;
        }

        if (repeat > 60 && repeat <= 90)
        {
            myMaterial.mainTexture = swirlyTextures[2];
            repeat += Time.deltaTime;
        }

        if (repeat > 90 && repeat <= 120)
        {
            myMaterial.mainTexture = swirlyTextures[3];
            repeat += Time.deltaTime;
        }

        if (repeat > 120 && repeat <= 150)
        {
            myMaterial.mainTexture = swirlyTextures[4];
            repeat += Time.deltaTime;
        }

        if (repeat > 150 && repeat <= 180)
        {
            myMaterial.mainTexture = swirlyTextures[5];
            repeat += Time.deltaTime;
        }

        if (repeat > 180 && repeat <= 210)
        {
            myMaterial.mainTexture = swirlyTextures[6];
            repeat += Time.deltaTime;
        }

        if (repeat > 210 && repeat <= 240)
        {
            myMaterial.mainTexture = swirlyTextures[7];
            repeat += Time.deltaTime;
        }

        if (repeat > 240 && repeat <= 270)
        {
            myMaterial.mainTexture = swirlyTextures[8];
            repeat += Time.deltaTime;
        }

        if (repeat > 270 && repeat <= 300)
        {
            myMaterial.mainTexture = swirlyTextures[9];
            repeat += Time.deltaTime;
        }


        if (repeat > 300 && repeat <= 330)
        {
            myMaterial.mainTexture = swirlyTextures[10];
            repeat += Time.deltaTime;
        }


        if (repeat > 330 && repeat <= 360)
        {
            myMaterial.mainTexture = swirlyTextures[11];
            repeat += Time.deltaTime;
        }

        if (repeat > 360 && repeat <= 390)
        {
            myMaterial.mainTexture = swirlyTextures[12];
            repeat += Time.deltaTime;
        }

        if (repeat > 390 && repeat <= 420)
        {
            myMaterial.mainTexture = swirlyTextures[13];
            repeat += Time.deltaTime;
        }

        if (repeat > 420 && repeat <= 450)
        {
            myMaterial.mainTexture = swirlyTextures[14];
            repeat += Time.deltaTime;
        }

        // This slot is 60 seconds long, twice the length of the others.
        if (repeat > 450 && repeat <= 510)
        {
            myMaterial.mainTexture = swirlyTextures[15];
            repeat += Time.deltaTime;
        }


        // Reaching 510 restarts the cycle at index 0 on the next frame.
        if(repeat >= 510)
        {
            repeat = 0;
        }

    }
}
