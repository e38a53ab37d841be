/*
 * Item is the abstract base for the shop items. It keeps id, name, description, image name,
 * currency and price in anti-cheat obscured fields and exposes them through read-only properties.
 * The static constructor fills a table that maps each concrete item class to a Category, and
 * GetCategory looks a type up in that table by its exact runtime type. The enums carry StringValue
 * labels for conversion to text, and description switches to localized text when localization is
 * enabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CodeStage.AntiCheat;
using CodeStage.AntiCheat.ObscuredTypes;
using RenlaBex;
using System.Reflection;
using Newtonsoft.Json;
using Soccer.Localization;
using AdvancedInspector;

[DataContract]
[Serializable]
public abstract class Item {
	
	public enum Category {
		/// <summary>
		/// Each StringValue label can differ from the member name, as with Boots labelled "Shoes"
		/// and Iap labelled "Special".
		/// </summary>
		[StringValue("Hair")]
		Hair = 0,
		[StringValue("Facial Hair")]
		FacialHair = 1,
		[StringValue("Training Kit")]
		TrainingKit = 2,
		[StringValue("Shoes")]
		Boots = 3,
		[StringValue("Trainer")]
		Trainer = 4,
		[StringValue("Agent")]
		Agent = 5,
		[StringValue("Special")]
		Iap = 6,
	}

	public enum Currency {
		[StringValue("coin")]
		Money = 0,
		[StringValue("footbucks")]
		Footbucks = 1,
		/// <summary>
		/// Mood has no StringValue label, unlike the other currencies.
		/// </summary>
		Mood = 2,
		[StringValue("real_money")]
		Real = 3
	}

	public enum BoosterType {
		[StringValue("Match")]
		Match = 0,
		[StringValue("Training")]
		Training = 1
	}

	/// <summary>
	/// The members have no explicit numbers, so they count up from None = 0, and inserting a member
	/// shifts the value of every member after it.
	/// </summary>
	public enum EffectType {
		[StringValue("None")]
		None,
		[StringValue("All Stat Bonus")]
		Stats_Flat,
		[StringValue("All Stat % Bonus")]
		Stats_Percentage,
		[StringValue("Strength Bonus")]
		Strength_Flat,
		[StringValue("Strength % Bonus")]
		Strength_Percentage,
		[StringValue("Speed Bonus")]
		Speed_Flat,
		[StringValue("Speed % Bonus")]
		Speed_Percentage,
		[StringValue("Skill Bonus")]
		Skill_Flat,
		[StringValue("Skill % Bonus")]
		Skill_Percentage,
		[StringValue("Match Money % Bonus")]
		Money_Bonus_Match,
		[StringValue("Goal Money % Bonus")]
		Money_Bonus_Goal,
		[StringValue("Assist Money % Bonus")]
		Money_Bonus_Assist,
		[StringValue("Training Stats % Bonus")]
		Training_Stats_Bonus,
		[StringValue("Training Energy % Discount")]
		Training_Energy_Discount,
		[StringValue("Training Mood % Discount")]
		Training_Mood_Discount
	}

	/// <summary>
	/// Within this class these private fields are assigned only in the protected constructor, and
	/// the getters below convert them back to plain string and int.
	/// </summary>
	[JsonProperty("id"), DataMember, Group("Item")] private ObscuredString _id;
	[JsonProperty("itemName"), DataMember, Group("Item")] private ObscuredString  _itemName;
	[JsonProperty("description"), DataMember, Group("Item")] private ObscuredString _description;
	/// <summary>
	/// The property exposes the enum, but the value is stored in _currency as an ObscuredInt and
	/// converts through int both ways.
	/// </summary>
	[DataMember, Group("Item")]
	public Item.Currency currency {
		get { return (Currency)(int)_currency; }
		private set { _currency = (int)value; }
	}
	ObscuredInt _currency;
	[JsonProperty("price"), DataMember, Group("Item")] 
	private ObscuredInt _price;
	[JsonProperty("imageName"), DataMember, Group("Item")] private ObscuredString _imageName;

	/// <summary>
	/// The static constructor fills this once, and afterwards it is only read.
	/// </summary>
	static Dictionary<Type, Category> _itemTypeCategory;

	protected Item() {
		
	}

	protected Item(string id, string name, string description, string imageName, Item.Currency currency, int price) {
		this._id = id;
		this._itemName = name;
		this._description = description;
		this._imageName = imageName;
		this.currency = currency;
		this._price = price;
	}

	/// <summary>
	/// Seven concrete classes are registered here, while Booster and Cosmetic are not, and
	/// Dictionary.Add would throw if any type were listed twice.
	/// </summary>
	static Item() {
		_itemTypeCategory = new Dictionary<Type, Category>();

		_itemTypeCategory.Add(typeof(Hair), Category.Hair);
		_itemTypeCategory.Add(typeof(FacialHair), Category.FacialHair);
		_itemTypeCategory.Add(typeof(Boots), Category.Boots);
		_itemTypeCategory.Add(typeof(TrainingKit), Category.TrainingKit);
		_itemTypeCategory.Add(typeof(Agent), Category.Agent);
		_itemTypeCategory.Add(typeof(Trainer), Category.Trainer);
		_itemTypeCategory.Add(typeof(Iap), Category.Iap);
	}


	public Category GetCategory()
	{
		return GetCategory(this.GetType());
	}

	/// <summary>
	/// A non-Item type raises a plain Exception. An Item type that is not registered, such as
	/// Booster or a subclass of a registered class, makes the indexer throw KeyNotFoundException,
	/// because the lookup matches only the exact type.
	/// </summary>
	public static Category GetCategory(Type type)
	{
		if (!typeof(Item).IsAssignableFrom(type)) {
			throw new Exception ("Type argument is not Item");
		}

		return _itemTypeCategory[type];
	}


	public string id
	{
		get {
			return _id;
		}
	}

	public string itemName
	{
		get {
			return _itemName;
		}
	}

	/// <summary>
	/// When localization is enabled, this returns the text found under the item's id in the
	/// ItemDescription category and ignores the stored _description.
	/// </summary>
	public string description
	{
		get {
			if(SoccerLocalizationController.instance.isLocalizationEnabled){
				return LocalizationManager.GetLocalized(this.id, SoccerLocalizationController.LocalizationCategory.ItemDescription.ToString());
			}
			return _description;
		}
	}

	public int price
	{
		get {
			return _price;
		}
	}

	public string imageName
	{
		get {
			return _imageName;
		}
	}
}
