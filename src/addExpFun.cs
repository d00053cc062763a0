using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class addExpFun : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnEnable()
    {
        gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100f, 200);
        transform.GetComponent<RectTransform>().DOAnchorPosY(350f, 1);
        transform.GetChild(0).GetComponent<Text>().DOFade(0, 1);
        transform.GetComponent<Image>().DOFade(0, 1).OnComplete(() =>
        {
            Destroy(this.gameObject);
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
