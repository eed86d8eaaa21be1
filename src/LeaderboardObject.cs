/// <summary>
/// One leaderboard row.
/// </summary>
public class LeaderboardObject
{
    public int position;
    public string name;
    public int level;
    public string urlAvatar;
}
