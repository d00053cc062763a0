/*
 * Every frame writes the gold value from JALRITIA_DataSave into the Text on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class JALRITIA_UpdateGold : MonoBehaviour
{
    void Update()
    {
        GetComponent<Text>().text = JALRITIA_DataSave.GetGold().ToString();
    }
}
