/*
 * Loads a scene by build index, either at once or asynchronously. Before loading, it records the
 * current scene's build index in PreviousScene and shows loadingImage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadOnClick : MonoBehaviour {
    public GameObject loadingImage;
    private AsyncOperation async;
	 
    public void LoadScene(int level)
    {
        PreviousScene.setSceneIndex(SceneManager.GetActiveScene().buildIndex);
        loadingImage.SetActive(true);
        SceneManager.LoadScene(level);
    }

    public void LoadSceneAsync(int level)
    {
        PreviousScene.setSceneIndex(SceneManager.GetActiveScene().buildIndex);
        loadingImage.SetActive(true);
        StartCoroutine (LoadLevelWithProgressBar(level));
    }

    /// <summary>
    /// Polls the operation once per frame until isDone. The loading image stays shown for the whole
    /// wait.
    /// </summary>
    private System.Collections.IEnumerator LoadLevelWithProgressBar(int level)
    {
        //Begin to load the Scene you have specified.
        async = SceneManager.LoadSceneAsync(level);
        //Wait while the load is still in progress
        while (!async.isDone)
        {
            yield return null;
        }
    }
}
