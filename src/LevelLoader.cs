/*
 * Loads a scene by build index in the background and shows its progress on a slider and a
 * percentage label until the load is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    
     public GameObject SliderGameObject;
    public Slider loading;
    public Text percentage;
    // Start is called before the first frame update
    public void Start()
    {
       SliderGameObject.SetActive(false);
    }

    public void LoadLevel (int sceneIndex)
    {
       
        StartCoroutine(LoadASynchronously(sceneIndex));
    }

    IEnumerator LoadASynchronously(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        SliderGameObject.SetActive(true);
        while (!operation.isDone)
        {
            Debug.Log(operation.progress);
            // Progress is divided by 0.9 and clamped, so 0.45 shows 50% and 0.9 or more shows
            // 100%.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            loading.value = progress;
            percentage.text = ((int)(loading.value * 100)).ToString() + "%";
            yield return null;
        }
    }
}
