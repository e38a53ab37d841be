/*
 * Holds the player's money, footbucks, energy, mood, strength, speed, skill and team values for
 * the stats view. Each value sits in its own data-binding Property, and a plain C# property reads
 * and writes it, so whoever fills the context sets Money, EnergyRatio and the rest, and the bound
 * view reads them through the same Property objects.
 */
using Slash.Unity.DataBind.Core.Data;

namespace Soccer.binding.contexts
{
	/// <summary>
	/// The player's values as the stats view shows them.
	/// </summary>
	public class PlayerStatsGuiContext : Context {

		/// <summary>
		/// Every field is readonly, so each Property object is created once with the context and
		/// never swapped; a binding to it stays valid, and only its Value changes.
		/// </summary>
		private readonly Property<int> moneyProperty = new Property<int>();
		private readonly Property<int> footbucksProperty = new Property<int>();
		private readonly Property<string> energyTextProperty = new Property<string>();
		private readonly Property<float> energyRatioProperty = new Property<float>();
		private readonly Property<bool> isEnergyRegenProperty = new Property<bool>();
		private readonly Property<string> moodTextProperty = new Property<string>();
		private readonly Property<float> moodRatioProperty = new Property<float>();
		private readonly Property<string> moodFaceProperty = new Property<string>();
		private readonly Property<int> strengthProperty = new Property<int>();
		private readonly Property<int> speedProperty = new Property<int>();
		private readonly Property<int> skillProperty = new Property<int>();
		private readonly Property<string> teamNameProperty = new Property<string>();
		private readonly Property<UIAtlas> teamAtlasProperty = new Property<UIAtlas>();
		private readonly Property<string> teamIdProperty = new Property<string>();

		/// <summary>
		/// Each accessor only forwards to its Property's Value, with no check, rounding or
		/// conversion, so a negative amount or a ratio outside 0 to 1 reaches the view exactly as
		/// it was set.
		/// </summary>
		public int Money { get { return moneyProperty.Value; } set { moneyProperty.Value = value; } }
		public int Footbucks { get { return footbucksProperty.Value; } set { footbucksProperty.Value = value; } }
		public string EnergyText { get { return energyTextProperty.Value; } set { energyTextProperty.Value = value; } }
		public float EnergyRatio { get { return energyRatioProperty.Value; } set { energyRatioProperty.Value = value; } }
		public bool IsEnergyRegen { get { return isEnergyRegenProperty.Value; } set { isEnergyRegenProperty.Value = value; } }
		public string MoodText { get { return moodTextProperty.Value; } set { moodTextProperty.Value = value; } }
		public float MoodRatio { get { return moodRatioProperty.Value; } set { moodRatioProperty.Value = value; } }
		public string MoodFace { get { return moodFaceProperty.Value; } set { moodFaceProperty.Value = value; } }
		public int Strength { get { return strengthProperty.Value; } set { strengthProperty.Value = value; } }
		public int Speed { get { return speedProperty.Value; } set { speedProperty.Value = value; } }
		public int Skill { get { return skillProperty.Value; } set { skillProperty.Value = value; } }
		public string TeamName { get { return teamNameProperty.Value; } set { teamNameProperty.Value = value; } }
		/// <summary>
		/// TeamAtlas and TeamId are separate values, and neither setter changes the other, so
		/// whoever fills the context sets both.
		/// </summary>
		public UIAtlas TeamAtlas { get { return teamAtlasProperty.Value; } set { teamAtlasProperty.Value = value; } }
		public string TeamId { get { return teamIdProperty.Value; } set { teamIdProperty.Value = value; } }
	}
}
