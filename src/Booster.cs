/*
 * Booster adds three things to Item: a booster type, a duration, and two arrays of effect names
 * and effect values, which Agent, Trainer and Boots inherit. The effect names are stored as
 * strings for serialization and are turned into Item.EffectType values, and back, through the
 * effectTypes property. The booster type and the duration are held in anti-cheat obscured ints.
 */
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;
using RenlaBex;
using Newtonsoft.Json;
using UnityEngine;

	[DataContract]
	public class Booster : Item {

		/// <summary>
		/// This is the backing store for boosterType, and the property converts through int in both
		/// directions.
		/// </summary>
		ObscuredInt _boosterType;

		[DataMember]
		[JsonProperty("effectTypes")]
		public string[] effectTypesString;
		
		[DataMember]
		public int[] effectValues;

		[DataMember] 
		public ObscuredInt duration { get; private set; }

		[DataMember]
		public Item.BoosterType boosterType {
			get { return (BoosterType)(int)_boosterType; }
			private set { _boosterType = (int)value; }
		}

		/// <summary>
		/// Every read builds a new EffectType array by parsing each stored string with StringEnum,
		/// so changes to the returned array never reach effectTypesString, and a null
		/// effectTypesString throws on Length. The setter replaces the stored strings with
		/// StringEnum.GetStringValue of each value.
		/// </summary>
		public Item.EffectType[] effectTypes {
			get { 
				int count = effectTypesString.Length;
				Item.EffectType[] types = new EffectType[count];
				
				for (int i = 0; i < count; i++) {
					types[i] = (EffectType)StringEnum.Parse(typeof(Item.EffectType), effectTypesString[i], true);                        
				}

				return types;
			}
			set {
				effectTypesString = new string[value.Length];
				for(int i = 0; i < value.Length; i++)
				{
					effectTypesString[i] = StringEnum.GetStringValue(value[i]);
				}
			}
		}

		public Booster() {
			
		}

		/// <summary>
		/// Both arrays are stored by reference, not copied, and nothing checks that their lengths
		/// match.
		/// </summary>
		public Booster(string id, string name, string description, string imageName, Currency currency, int price, BoosterType boosterType, int duration, string[] effectTypes, int[] effectValues)
				: base(id, name, description, imageName, currency, price) {
			this.duration = duration;
			this.boosterType = boosterType;
			effectTypesString = effectTypes;
			this.effectValues = effectValues;
		}


	
}
