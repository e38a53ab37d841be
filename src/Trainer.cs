/*
 * Trainer is a Booster with no added members, and the category table maps its exact type to
 * Category.Trainer.
 */
using UnityEngine;

				public class Trainer : Booster {
					public Trainer(){}

					public Trainer(string id, string name, string description, string imageName, Item.Currency currency, int price, Item.BoosterType boosterType, int duration, string[] effectTypes, int[] effectValues ) : base(id, name, description, imageName, currency, price, boosterType, duration, effectTypes, effectValues)  {
		}
}
