/// <summary>
/// Holds the leaderboard identifier as a compile-time constant, copied into callers.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_high_scores = "YOUR_LEADERBOARD_ID";
}
