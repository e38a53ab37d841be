/*
 * Describes one game activity loaded from JSON, such as a training session, a leisure outing or a
 * match event. Each mood, strength, speed and skill value is stored as a min/max pair, and a fresh
 * random number in that span is drawn each time the stat is read. The type is kept as text and
 * turned into the enum only when read. The constructor copies its inputs, so the activity keeps
 * its own multiplier array.
 */
using UnityEngine;
using System.Runtime.Serialization;
using Newtonsoft.Json;

[System.Serializable, DataContract]
public class Activity
{
	public Activity() {}
	public Activity(string id,
			string activityName,
			string activityType,
			int energyCost,
			int moodMin,
			int moodMax,
			int strengthMin,
			int strengthMax,
			int speedMin,
			int speedMax,
			int skillMin,
			int skillMax,
			int baseMoney,
			float[] multiplier,
			int restrictionValue) {

		this.id = id;
		this.activityName = activityName;
		this.activityTypeString = activityType;
		// Spaces are removed before parsing, so "Match Event" becomes MatchEvent. A name that
		// matches no enum value makes Enum.Parse throw. The setter then rewrites the text as the
		// enum name, without the space.
		this.activityType = (ActivityType) System.Enum.Parse(typeof (ActivityType), activityType.Replace(" ", string.Empty));
		this.energyCost = energyCost;
		this._moodMin = moodMin; 
		this._moodMax = moodMax; 
		this._strengthMin = strengthMin; 
		this._strengthMax = strengthMax; 
		this._speedMin = speedMin; 
		this._speedMax = speedMax; 
		this._skillMin = skillMin; 
		this._skillMax = skillMax; 
		this.baseMoney = baseMoney;

		// The array is copied element by element, so later changes to the caller's array do not
		// reach this activity. A null multiplier throws here.
		this.multiplier = new float[multiplier.Length];
		for(int i = 0; i < multiplier.Length; i++) {
			this.multiplier[i] = multiplier[i];
		}
		this.restrictionValue = restrictionValue;
	}

	[DataMember, JsonProperty("id")] public string id { get; private set; }
	[DataMember, JsonProperty("name")] public string activityName { get; private set; }
	/// <summary>
	/// Private fields carry DataMember and JsonProperty so the serializers can fill them from the
	/// keys given.
	/// </summary>
	[DataMember, JsonProperty("type")] private string activityTypeString;
	public ActivityType activityType {
		get
		{
			// The text is parsed again on every read, so an unknown type fails here and not at
			// load time.
			return (ActivityType) System.Enum.Parse(typeof (ActivityType), activityTypeString.Replace(" ", string.Empty));
		}
		private set
		{
			this.activityTypeString = value.ToString();
		}
	}
	[DataMember, JsonProperty("energy")] public int energyCost { get; private set; }
	[DataMember, JsonProperty("mood_min")] private int _moodMin;
    [DataMember, JsonProperty("mood_max")] private int _moodMax;
    public int mood
    {
		// The stat is random on every read, so two reads in a row can give different results. Read
		// it once and keep the value if it must stay the same.
		get { return NGUITools.RandomRange(_moodMin, _moodMax); }
	}

    [DataMember, JsonProperty("strength_min")] private int _strengthMin;
    [DataMember, JsonProperty("strength_max")] private int _strengthMax;
    public int strength
    {
		get { return NGUITools.RandomRange(_strengthMin, _strengthMax); }
	}

    [DataMember, JsonProperty("speed_min")] private int _speedMin;
    [DataMember, JsonProperty("speed_max")] private int _speedMax;
    public int speed
    {
		get { return NGUITools.RandomRange(_speedMin, _speedMax); }
	}

    [DataMember, JsonProperty("skill_min")] private int _skillMin;
    [DataMember, JsonProperty("skill_max")] private int _skillMax;
	public int skill
	{
		get { return NGUITools.RandomRange(_skillMin, _skillMax); }
	}

	[DataMember, JsonProperty("base_money")] public int baseMoney { get; private set; }
	[DataMember, JsonProperty("multiplier")] public float[] multiplier { get; private set; }
	[DataMember, JsonProperty("restriction_value")] public int restrictionValue { get; private set; }

	public enum ActivityType
	{
		Training,
		Leisure,
		MatchEvent
	}
}
