/*
 * Iap is an Item for in-app purchases that carries a consumable or non-consumable type, a tag
 * string and a display price text. Its constructors are protected, so code outside its class
 * hierarchy cannot create one with new. The price text is a plain, unobscured field that stays "-"
 * until IapPriceText is set.
 */
using System.Runtime.Serialization;
using RenlaBex;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;


public class Iap : Item {
	
	public enum IapType {
		Consumable,
		NonConsumable,
	}

	string _iapPriceText = "-"; 

	protected Iap() {
		
	}

	[DataMember] 
	public IapType iapType { get; private set; }

	[DataMember]
	public ObscuredString iapTag { get; private set; }

	public string IapPriceText {
		get {
			return _iapPriceText;
		}
		set {
			_iapPriceText = value;
		}
	}

	protected Iap(string id, string name, string description, string imageName, Currency currency, int price, IapType iapType, string iapTag)
		:base(id, name, description, imageName, currency, price) {
		this.iapType = iapType;
		this.iapTag = iapTag;
	}
}
