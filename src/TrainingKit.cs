/*
 * TrainingKit is a cosmetic Item mapped to Category.TrainingKit, and like FacialHair its
 * constructor leaves resourcePath unassigned.
 */
using UnityEngine;
using System.Runtime.Serialization;
using CodeStage.AntiCheat.ObscuredTypes;


[DataContract]
public class TrainingKit : Item, ICosmetic {
	
	public TrainingKit(){}

	public TrainingKit(string id, string name, string description, string imageName,Currency currency, int price ): base(id, name, description, imageName, currency, price)
	{
	}

	[DataMember] 
	public ObscuredString resourcePath { get; private set; }

	
}
