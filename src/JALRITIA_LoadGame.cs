/*
 * Loads the scene named in NeedLoadSceneName asynchronously with activation held back, and drives
 * a 0–100 slider from the load progress in Update. The scene is switched only when the slider
 * reaches 100 and GalveLia reports it is initialised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class JALRITIA_LoadGame : MonoBehaviour
{
	[HeaderAttribute("以下控件不变")]
	[TooltipAttribute("进度条")]
	public Slider slider;


	[HeaderAttribute("以下必填参数")]
	[TooltipAttribute("需要加载的场景")]
	public string NeedLoadSceneName;


	AsyncOperation async_operation;
	int curProgressValue = 0;

	string TAG = "JALRITIA_LoadGame: ";

	private void Start()
	{
		// An empty name stops here, so no load starts and Update returns early forever because
		// async_operation stays null.
		if(NeedLoadSceneName == null || NeedLoadSceneName == string.Empty)
        {
			Debug.LogError("需要加载场景名为空");
			return;
        }

		//启动携程之后相对于异步加载一个管理类来看待;
		StartCoroutine(LoadScene(NeedLoadSceneName));
	}

	IEnumerator LoadScene(string scene_name)
    {
		Debug.Log(TAG + scene_name);
		async_operation = SceneManager.LoadSceneAsync(scene_name);

		// With activation off, Unity holds progress at 0.9 until allowSceneActivation is set true
		// in Update.
		async_operation.allowSceneActivation = false;
		yield return async_operation;
	}

	private void Update()
	{
		if (async_operation == null)
        {
			return;
        }
		int toProgress = 0;

		// Progress below 0.9 maps to a percent, e.g. 0.45 gives 45; reaching 0.9 counts as fully
		// loaded and maps to 100.
		if (async_operation.progress < 0.9f)
			toProgress = (int)(async_operation.progress * 100);
		else
			toProgress = 100;
		

		// curProgressValue climbs by one per frame, so activation waits at least 100 frames even
		// when loading is quicker.
		if (curProgressValue < toProgress)
			curProgressValue += 1;

		slider.value = curProgressValue;

		// Activation also waits for GalveLia.Instance.isInit.
		if (curProgressValue == 100 && GalveLia.Instance.isInit)
		{
			async_operation.allowSceneActivation = true;
		}
	}
}
