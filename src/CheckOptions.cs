/*
 * Applies saved graphics options once at Start by reading integer PlayerPrefs keys and setting the
 * matching QualitySettings. A shadow level picks both the cascade count and the shadow distance,
 * and a texture level picks how many top mip levels are skipped. A missing key reads as 0, so the
 * lowest shadow and texture settings apply by default. Values outside 0 to 2 leave the current
 * settings as they are.
 */
using UnityEngine;

public class CheckOptions : MonoBehaviour
{
    public void Start()
    {

        //shadows are located in assets/settings/renderWithPostProcessing (open)
        if (PlayerPrefs.GetInt("Shadows") == 0)
        {
            QualitySettings.shadowCascades = 0;
            QualitySettings.shadowDistance = 0;
        }else if (PlayerPrefs.GetInt("Shadows") == 1)
        {
            QualitySettings.shadowCascades = 2;
            QualitySettings.shadowDistance = 75;
        }else if (PlayerPrefs.GetInt("Shadows") == 2)
        {
            QualitySettings.shadowCascades = 4;
            QualitySettings.shadowDistance = 500;
        }

        //vSyc
        if (QualitySettings.vSyncCount == 0)
        {
            QualitySettings.vSyncCount = 0;

        }else if (QualitySettings.vSyncCount == 1)
        {
            QualitySettings.vSyncCount = 1;
        }


        //inverted

        if (PlayerPrefs.GetInt("Inverted") == 0)
        {

        }else if (PlayerPrefs.GetInt("Inverted") == 1)
        {

        }

        //postprocessing
        if (PlayerPrefs.GetInt("MotionBlur") == 0)
        {
            
        }
        else if (PlayerPrefs.GetInt("MotionBlur") == 1)
        {
            
        }

        if (PlayerPrefs.GetInt("AmbientOcclusion") == 0)
        {
            
        }
        else if (PlayerPrefs.GetInt("AmbientOcclusion") == 1)
        {
            
        }

        if (PlayerPrefs.GetInt("Textures") == 0)
        {
            // Textures level 0 skips two mip levels, so textures render at a quarter of full
            // resolution; level 2 restores full resolution.
            QualitySettings.masterTextureLimit = 2;
        } else if (PlayerPrefs.GetInt("Textures") == 1)
        {
            QualitySettings.masterTextureLimit = 1;
        } else if (PlayerPrefs.GetInt("Textures") == 2)
        {
            QualitySettings.masterTextureLimit = 0;
        }

    }
}
