/*
 * Starts an asynchronous load of the scene at the given build index, shows the loading panel and
 * refreshes its bar and percent label every frame while the load runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingSceneCurve : MonoBehaviour
{
    public GameObject loadingScene;
    public Text loadingText;
    public Slider loadingSlider;
    
    public void LoadSceneCurve(int sceneIndex)
    {
        StartCoroutine(LoadBarScene(sceneIndex));
    }

    IEnumerator LoadBarScene(int index)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(index);
        loadingScene.SetActive(true);

        while(!operation.isDone)
        {
            float progress = Mathf.Clamp01(operation.progress / .9f);
            loadingSlider.value = progress;
            // The label rounds the scaled progress, so a raw 0.675 becomes 0.75 and shows 75 %.
            loadingText.text = string.Empty + (Mathf.RoundToInt(progress * 100f)) + " %";

            // Yielding null resumes next frame.
            yield return null;
        }
    }
}
