/// <summary>
/// Static key strings; GoldName is the PlayerPrefs key gold is stored under.
/// </summary>
public class DataSaveName
{
    public static string GoldName = "Gold";

    public static string PlayName = "PlayName";
}
