/// <summary>
/// Plain data holders: an integer x/y pair, and a player's identity, belt level, score and ranking.
/// </summary>
public class HitVector
{
    public int x { get; set; }
    public int y { get; set; }
}

public class PlayerData
{
    public string id { get; set; }
    public string name { get; set; }
    public int beltLevel { get; set; }
    public int coinCombo { get; set; }
    public int score { get; set; }
    public int ranking { get; set; }
}
