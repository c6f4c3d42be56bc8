/// <summary>
/// Holds the leaderboard id constant for the high score board.
/// </summary>
public static class SRGPS
{
    public const string leaderboard_high_score = "YOUR_LEADERBOARD_ID";
}
