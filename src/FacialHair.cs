/*
 * FacialHair is a cosmetic Item mapped to Category.FacialHair, and unlike Hair its constructor
 * takes no resource path.
 */
using System.Runtime.Serialization;
using RenlaBex;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat;

[DataContract]
public class FacialHair : Item, ICosmetic {
	
	public FacialHair(){}

	public FacialHair(string id, string name, string description, string imageName,Currency currency, int price ): base(id, name, description, imageName, currency, price)
	{
	}

		/// <summary>
		/// No constructor assigns this, and its setter is private.
		/// </summary>
		[DataMember] 
		public ObscuredString resourcePath { get; private set; }
		
}
