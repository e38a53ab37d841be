/*
 * Hair is a cosmetic Item mapped to Category.Hair, and it is the only cosmetic class here whose
 * constructor sets resourcePath.
 */
using System.Runtime.Serialization;
using RenlaBex;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


	[DataContract]
	public class Hair : Item, ICosmetic {
		
		public Hair(){}

		public Hair(string id, string name, string description, string imageName,Currency currency, int price, string resourcePath ): base(id, name, description, imageName, currency, price)
		{
			this.resourcePath = resourcePath;
		}

		/// <summary>
		/// This is stored as an ObscuredString, and the string argument converts implicitly when
		/// the constructor assigns it.
		/// </summary>
		[DataMember] 
		public ObscuredString resourcePath { get; private set; }

		
}
