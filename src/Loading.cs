/*
 * Drives the Loading scene. Start begins loading Globe.nextSceneName without activating it. Update
 * raises a shown percentage by one per frame and allows activation at 100. Globe keeps the target
 * name between scenes and defaults to Main.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Globe
{
    public static string nextSceneName = "Main";
}

public class Loading : MonoBehaviour
{
    public Text loadingText;
    public Image progressBar;
    private int curProgressValue = 0;
    private AsyncOperation operation;

    void Start()
    {
        if (SceneManager.GetActiveScene().name == "Loading")
        {
            StartCoroutine(AsyncLoading());
        }
    }

    IEnumerator AsyncLoading()
    {
        operation = SceneManager.LoadSceneAsync(Globe.nextSceneName);
        operation.allowSceneActivation = false; //加载完成后是否允许场景跳转
        yield return operation;
    }




    void Update()
    {
        int targetProgressValue = 100;

        if (curProgressValue < targetProgressValue)
        {
            // Progress counts frames, not load state: at 60 frames per second, the bar fills in
            // about 1.7 seconds.
            curProgressValue++;
        }
        loadingText.text = curProgressValue + "%";
        progressBar.fillAmount = curProgressValue / 100f;
        if (curProgressValue == targetProgressValue)
        {
            operation.allowSceneActivation = true;
        }
    }
}
