/// <summary>
/// Plain data holder for a gold amount and a name.
/// </summary>
public class GameDate
{
    public int Gold;
    public string Name;
}
