/// <summary>
/// Plain value holders for the difficulty settings of three tap challenges, each filled by its
/// constructor: a shrink duration and delay, a tap strength, and a sequence ID with a time.
/// </summary>
public struct ShrinkingDifficultySetting
{
	#region ShrinkingTap Difficulty
	public float ShrinkDuration;   // Duration of the object shrinking animation
	public float ShrinkDelay;       // Delay before object shrink after spawning
	#endregion

	public ShrinkingDifficultySetting(float duration, float delay)
	{
		ShrinkDuration = duration;
		ShrinkDelay = delay;
	}
}

/// <summary>
/// Holds a single field; a default instance has TapStrength 0.
/// </summary>
public struct RapidDifficultySetting
{
    #region RapidTap Difficulty

    public float TapStrength;

    #endregion

    public RapidDifficultySetting(float tapStrength)
    {
        TapStrength = tapStrength;
    }
}

public struct SequenceDifficultySetting
{
	#region SequenceTap Difficulty
    public int SequenceID;
	public float SequenceTime;

	#endregion

	public SequenceDifficultySetting(int sequenceID, float sequenceTime)
    {
        SequenceID = sequenceID;
        SequenceTime = sequenceTime;
    }
}
