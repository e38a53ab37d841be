/// <summary>
/// The final score of a simulated match.
/// </summary>
public struct MatchResult
{
	public int HomeScore;
	public int AwayScore;

	public MatchResult(int homeScore, int awayScore)
	{
		HomeScore = homeScore;
		AwayScore = awayScore;
	}
}
