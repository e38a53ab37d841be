/// <summary>
/// The player values that views show; the names double as reward types in Player.ClaimReward.
/// </summary>
public enum AttributType {
	Strength,
	Speed,
	Skill,
	Money,
	Footbucks,
	Mood,
	Energy,
}
