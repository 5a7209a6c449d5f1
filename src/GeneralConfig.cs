/// <summary>
/// One parsed config row: an item ID with its score and ad-count values.
/// </summary>
public class GeneralConfig
{
    public int ID;
    public int Score;
    public int AdTimes;
}
