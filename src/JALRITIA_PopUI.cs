/*
 * Shows a message popup with an OK button that destroys it; SetText fills the message, and an
 * empty or null text closes the popup at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class JALRITIA_PopUI : MonoBehaviour
{
    public Button okBtn;
    public Text text;

    string TAG = "PopUI";

    void Start()
    {
        gameObject.SetActive(true);
        okBtn.onClick.AddListener(() =>
        {
            Close();
        });
    }

    private void Close()
    {
        Destroy(this.gameObject);
    }

    public void SetText(string str)
    {
        // Nothing is shown for an empty message, so the popup removes itself instead of opening
        // blank.
        if (str == null || str == string.Empty)
        {
            Debug.LogWarning(TAG + " 传入了空字符串");
            Close();
            return;
        }

        Debug.Log(TAG + " 传入了 " + str);

        text.text = str;
    }
}
