/*
 * Boots is a Booster that also implements ICosmetic through a resourcePath property, and Item's
 * category table puts it under Category.Boots, whose label is "Shoes".
 */
using System.Runtime.Serialization;
using RenlaBex;
using UnityEngine;
using Newtonsoft.Json;
using CodeStage.AntiCheat.ObscuredTypes;

[DataContract]
public class Boots : Booster, ICosmetic {
	public Boots(){}

	public Boots(string id, string name, string description, string imageName, Item.Currency currency, int price, Item.BoosterType boosterType, int duration, string[] effectTypes, int[] effectValues ) : base(id, name, description, imageName, currency, price, boosterType, duration, effectTypes, effectValues)  {
	}

	/// <summary>
	/// Neither constructor assigns resourcePath, and its setter is private.
	/// </summary>
	[DataMember]
	public ObscuredString resourcePath { get; private set; }
}
