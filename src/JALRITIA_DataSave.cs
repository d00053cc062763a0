/*
 * Static gold wallet kept in PlayerPrefs under DataSaveName.GoldName, with helpers to add, spend,
 * overwrite and read the balance, and to show it in a Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class JALRITIA_DataSave 
{
    private static string TAG = "JALRITIA_DataSave ";
    public static int[] CoinsType = { 100, 200, 500, 700, 0 };


    public static int AddGold(int num)
    {
        if (!PlayerPrefs.HasKey(DataSaveName.GoldName))
        {
            PlayerPrefs.SetInt(DataSaveName.GoldName, 0);
        }

        // Negative amounts log a warning but are still applied, so AddGold(-50) on a balance of 30
        // leaves -20.
        if (num < 0)
        {
            Debug.LogWarning(TAG + string.Empty);
        }

        PlayerPrefs.SetInt(DataSaveName.GoldName, PlayerPrefs.GetInt(DataSaveName.GoldName) + num);
        return PlayerPrefs.GetInt(DataSaveName.GoldName);
    }

    /// <summary>
    /// Spends only when the balance covers num. With a balance of 150, paying 200 returns false,
    /// leaves 150 and shows a pop message through JALRITIA_Manager.
    /// </summary>
    public static bool PayGold(int num)
    {
        if (PlayerPrefs.GetInt(DataSaveName.GoldName) >= num)
        {
            PlayerPrefs.SetInt(DataSaveName.GoldName, PlayerPrefs.GetInt(DataSaveName.GoldName) - num);
            return true;
        }
        else
        {
            JALRITIA_Manager.ShowPop("金币不足");
            return false;
        }
    }

    public static int SetGold(int num)
    {
        PlayerPrefs.SetInt(DataSaveName.GoldName, num);
        return PlayerPrefs.GetInt(DataSaveName.GoldName);
    }

    public static int GetGold()
    {
        if (!PlayerPrefs.HasKey(DataSaveName.GoldName))
        {
            PlayerPrefs.SetInt(DataSaveName.GoldName, 0);
        }

        return PlayerPrefs.GetInt(DataSaveName.GoldName);
    }

    public static void UpdateHUD(Text coins)
    {
        coins.text = GetGold().ToString();
    }
}
