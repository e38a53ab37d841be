/*
 * This abstract Item subclass only forwards its constructor arguments to Item, while the cosmetic
 * classes derive from Item directly and implement ICosmetic.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

public abstract class Cosmetic : Item {
	public Cosmetic(){}

	public Cosmetic(string id, string name, string description, string imageName, Currency currency, int price):base(id, name, description, imageName, currency, price)
	{
	}
		
}
