/*
 * Loads a scene by build index in the background and reports its progress on a slider and a
 * percentage label once per frame until loading finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour
{
    public GameObject loadingScene;
    public Text loadingText;
    public Slider loadingSlider;
    
    public void LoadScene(int sceneIndex)
    {
        StartCoroutine(LoadBarScene(sceneIndex));
    }

    IEnumerator LoadBarScene(int index)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(index);
        loadingScene.SetActive(true);

        while(!operation.isDone)
        {
            // Unity's load progress stops at 0.9 until activation, so dividing by 0.9 stretches it
            // to a full bar; for example, 0.45 shows 50 %.
            float progress = Mathf.Clamp01(operation.progress / .9f);
            loadingSlider.value = progress;
            loadingText.text = string.Empty + (Mathf.RoundToInt(progress * 100f)) + " %";

            yield return null;
        }
    }
}
