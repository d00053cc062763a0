/*
 * Runs a clickable banner that shows images from GalveLia.Instance.ImaUrl: each click reports the
 * current index, moves to the next URL, reports the new image as shown and downloads it into the
 * RawImage. The object hides itself when isShowNT is "0".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//广告栏
public class JALRITIA_UrlRIma : MonoBehaviour
{
	RawImage rawImage;

	/// <summary>
	/// Index into ImaUrl of the image shown, also sent as the report id.
	/// </summary>
	int id;//表示的是第几张图片

	private void Awake()
	{
		id = 0;
		rawImage = GetComponent<RawImage>();

		GetComponent<Button>().onClick.AddListener(ImaButtonClick);

		//不显示则隐藏
		if (GalveLia.Instance.isShowNT == "0")
		{
			this.gameObject.SetActive(false);
		}
	}

	// Start is called before the first frame update
	void Start()
	{
		//设置url
		UpdateIma();
	}

	//按钮单机事件
	private void ImaButtonClick()
	{
		//上报图片点击
		GalveLia.Instance.u3dToJava_clickUrl(id.ToString());

		id += 1;
		// Wraps to the first image after the last, e.g. with 3 URLs index 2 becomes 0.
		id = id % GalveLia.Instance.ImaUrl.Count;
		//刷新图片
		UpdateIma();
	}

	//刷新图片
	public void UpdateIma()
	{
		//上报图片展示
		GalveLia.Instance.u3dToJava_showUrl(id.ToString());

		//设置url
		StartCoroutine(SetImage(GalveLia.Instance.ImaUrl[id]));

	}

	IEnumerator SetImage(string url)
    {
		Debug.Log("传入的URL：" + url);
		WWW www = new WWW(url);
		yield return www;
		// A failed download leaves the previous texture on screen.
		if (string.IsNullOrEmpty(www.error))
		{
			rawImage.texture = www.texture;
		}
	}
}
