/*
 * Describes one mission row: its identifier, number, type, objective, trigger target and up to two
 * rewards. A row is built either from the constructor's text columns or from JSON through the
 * JsonProperty names. The constructor turns the type and trigger id strings into enum values and
 * bundles the reward columns into a RewardModel. Read-only properties expose the stored fields,
 * and the mission text is localized when the localization controller has it enabled.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using Soccer.Localization;

namespace SSBall
{
	[Serializable]
	[System.Runtime.Serialization.DataContract]
	public class MissionData
	{
		public enum MissionType
		{
			MAIN_MISSION,
			SUB_MISSION,
			NULL
		}

		public enum ObjectiveType
		{
			WAITING,
			MATCH,
			stat_str,
			stat_skl,
			stat_spd,
			spnd_soft,
			gain_soft,
			actv_str,
			actv_spd,
			actv_skl,
			actv_trn,
			actv_lei,
			actv_exhb,
			actv_mtch,
			energy,
			matchtotal_goal,
			matchone_goal,
			matchtotal_asst,
			matchone_asst,
			matchprfrm_str,
			matchprfrm_skl,
			matchprfrm_spd,
			bstr_boot,
			bstr_agnt,
			bstr_trnr,
			None,
		}

		/// <summary>
		/// The identifier and number are kept as ObscuredString and ObscuredInt from the anti-cheat
		/// library; the properties below convert them back implicitly.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("missionID")] [System.Runtime.Serialization.DataMember] private ObscuredString _missionID;
		[Newtonsoft.Json.JsonProperty("missionNumber")] [System.Runtime.Serialization.DataMember] private ObscuredInt _missionNumber;
		/// <summary>
		/// Type, Objective and Reward carry no JSON or DataMember attribute, unlike the raw
		/// columns, and are set by the constructor from those columns.
		/// </summary>
		public MissionType Type;
		[Newtonsoft.Json.JsonProperty("mission")] [System.Runtime.Serialization.DataMember] private string _mission;
		[Newtonsoft.Json.JsonProperty("triggerType")] [System.Runtime.Serialization.DataMember] private string _triggerType;
		[Newtonsoft.Json.JsonProperty("triggerId")] [System.Runtime.Serialization.DataMember] private string _triggerId;
		public ObjectiveType Objective;
		[Newtonsoft.Json.JsonProperty("triggerRequirement")] [System.Runtime.Serialization.DataMember] private string _triggerRequirement;
		[Newtonsoft.Json.JsonProperty("triggerValue")] [System.Runtime.Serialization.DataMember] private ObscuredInt _triggerValue;
		[Newtonsoft.Json.JsonProperty("rewardType1")] [System.Runtime.Serialization.DataMember]	private ObscuredString _rewardType1;					// private
		[Newtonsoft.Json.JsonProperty("rewardId1")] [System.Runtime.Serialization.DataMember] private string _rewardId1;										// private
		[Newtonsoft.Json.JsonProperty("rewardValue1")] [System.Runtime.Serialization.DataMember] private ObscuredInt _rewardValue1;						// private
		[Newtonsoft.Json.JsonProperty("rewardType2")] [System.Runtime.Serialization.DataMember] private ObscuredString _rewardType2;						// private
		[Newtonsoft.Json.JsonProperty("rewardId2")] [System.Runtime.Serialization.DataMember] private string _rewardId2;										// private
		[Newtonsoft.Json.JsonProperty("rewardValue2")] [System.Runtime.Serialization.DataMember] private ObscuredInt _rewardValue2;						// private
		[Newtonsoft.Json.JsonProperty("unlocksMission")] [System.Runtime.Serialization.DataMember] private string _unlocksMission;
		[Newtonsoft.Json.JsonProperty("tutorialPhase")] [System.Runtime.Serialization.DataMember] private bool _tutorialPhase;
		[Newtonsoft.Json.JsonProperty("prerequisite")] [System.Runtime.Serialization.DataMember] private string _prerequisite;
		public RewardModel Reward;

		public MissionData(string missionID, int missionNumber, string missionType, string mission, string triggerType, string triggerId, string triggerRequirement, int triggerValue, string rewardType1, string rewardId1, int rewardValue1, string rewardType2, string rewardId2, int rewardValue2, string unlocksMission, bool tutorialPhase, string prerequisite)
		{
			_missionID = missionID;
			_missionNumber = missionNumber;
			// Enum.Parse needs the exact member name, for example MAIN_MISSION, and throws for
			// text that names no MissionType member.
			Type = (MissionType)System.Enum.Parse(typeof(MissionType), missionType);
			_mission = mission;
			_triggerType = triggerType;
			_triggerId = triggerId;
			// The objective is parsed from triggerId, not triggerType, so triggerId must match an
			// ObjectiveType member such as stat_str or WAITING.
			Objective = (ObjectiveType)System.Enum.Parse(typeof(ObjectiveType), triggerId);
			_triggerRequirement = triggerRequirement;
			_triggerValue = triggerValue;
			_rewardType1 = rewardType1;
			_rewardId1 = rewardId1;
			_rewardValue1 = rewardValue1;
			_rewardType2 = rewardType2;
			_rewardId2 = rewardId2;
			_rewardValue2 = rewardValue2;
			_unlocksMission = unlocksMission;
			_tutorialPhase = tutorialPhase;
			_prerequisite = prerequisite;
			// The reward columns are kept twice: as raw fields behind the reward properties, and
			// as the filtered lists in RewardModel.
			Reward = new RewardModel(rewardType1, rewardId1, rewardValue1, rewardType2, rewardId2, rewardValue2);
		}

		public string missionID => _missionID;
		public int id => _missionNumber;
		/// <summary>
		/// With localization on, the text is looked up by mission id and the type name; otherwise
		/// the raw mission column is returned.
		/// </summary>
		public string mission => SoccerLocalizationController.instance.isLocalizationEnabled
			? LocalizationManager.GetLocalized(_missionID, Type.ToString())
			: _mission;

		/// <summary>
		/// Joins the enum name and the id with a slash, so type SUB_MISSION and id S3 give
		/// SUB_MISSION/S3.
		/// </summary>
		public string GetLocalizationId()
		{
			return Type + "/" + _missionID;
		}
		public string triggerType => _triggerType;
		public string triggerId => _triggerId;
		public string triggerRequirement => _triggerRequirement;
		public int triggerValue => _triggerValue;
		/// <summary>
		/// Lets MissionManager overwrite the target, which it does to store a waiting mission's
		/// wait length in seconds.
		/// </summary>
		public void SetTriggerValue(int triggerValue)
		{
			_triggerValue = triggerValue;
		}

		public string rewardType1 => _rewardType1;
		public string rewardId1 => _rewardId1;
		public int rewardValue1 => _rewardValue1;
		public string rewardType2 => _rewardType2;
		public string rewardId2 => _rewardId2;
		public int rewardValue2 => _rewardValue2;
		public string unlocksMission => _unlocksMission;
		public bool tutorialPhase => _tutorialPhase;
		public string prerequisite => _prerequisite;
	}

	/// <summary>
	/// Collects a mission's rewards in three parallel lists, where the same index gives one
	/// reward's currency, id and amount.
	/// </summary>
	public class RewardModel
	{
		public List<Item.Currency> rewardCurrencyList = new List<Item.Currency>();
		public List<string> rewardIdList = new List<string>();
		public List<int> rewardValueList = new List<int>();

		public RewardModel(string rewardType1, string rewardId1, int rewardValue1, string rewardType2, string rewardId2, int rewardValue2)
		{
			// A reward with value 0 is left out entirely, so rewardValue1 0 and rewardValue2 50
			// yield a single entry at index 0 that holds the second reward.
			if (rewardValue1 != 0)
			{
				AddReward(rewardType1, rewardId1, rewardValue1);
			}
			if (rewardValue2 != 0)
			{
				AddReward(rewardType2, rewardId2, rewardValue2);
			}
		}

		void AddReward(string rewardType, string rewardId, int rewardValue)
		{
			// The type text must name an Item.Currency member or Enum.Parse throws; it is parsed
			// only for rewards with a nonzero value.
			rewardCurrencyList.Add( (Item.Currency)System.Enum.Parse(typeof(Item.Currency), rewardType) );
			rewardIdList.Add(rewardId);
			rewardValueList.Add(rewardValue);
		}
	}
}
