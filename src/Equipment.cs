/*
 * Tracks what the player has equipped in six fixed categories. Each category keeps two things: the
 * item id as text and a cache of the resolved Item. Setting by id looks the item up in
 * ItemDataManager and raises an EquipItem event. The id-only constructor leaves the cache empty,
 * and it is filled later when GetItem triggers Refresh. The booster and IsEquipped queries read
 * only the cache.
 */
using System.Collections.Generic;
using UnityEngine;
using com.kleberswf.lib.core;

public class Equipment {

	#region constructor
	
	private Dictionary<Item.Category, Item> _items;
	public Equipment() {
		// Only these six categories are keys. Reading the cache for any other category throws
		// KeyNotFoundException.
		_items = new Dictionary<Item.Category, Item> ();
		_items.Add (Item.Category.Hair, null);
		_items.Add (Item.Category.FacialHair, null);
		_items.Add (Item.Category.Boots, null);
		_items.Add (Item.Category.TrainingKit, null);
		_items.Add (Item.Category.Agent, null);
		_items.Add (Item.Category.Trainer, null);
	}
	
	/// <summary>
	/// Only the ids are stored here. The cached Items stay null until Refresh runs.
	/// </summary>
	public Equipment(string hairId, string facialHairId, string bootsId, string trainingKitId, string agentId, string trainerId) : this() {
		this.hairId = hairId;
		this.facialHairId = facialHairId;
		this.bootsId = bootsId;
		this.trainingKitId = trainingKitId;
		this.agentId = agentId;
		this.trainerId = trainerId;
	}
	#endregion

	#region property

	public string hairId { get; private set; }
	public string facialHairId { get; private set; }
	public string bootsId { get; private set; }
	public string trainingKitId { get; private set; }
	public string agentId { get; private set; }
	public string trainerId { get; private set; }


	/// <summary>
	/// Categories outside the six listed leave every id unchanged.
	/// </summary>
	void _SetItem(Item.Category category, string itemId){
		switch (category) {
			case Item.Category.Hair:
				hairId = itemId;
				break;
			case Item.Category.FacialHair:
				facialHairId = itemId;
				break;
		case Item.Category.TrainingKit:
			trainingKitId = itemId;
			break;
		case Item.Category.Boots:
			bootsId = itemId;
			break;
		case Item.Category.Trainer:
			trainerId = itemId;
			break;
		case Item.Category.Agent:
			agentId = itemId;
			break;
		}
	}

	public void SetItem(Item.Category category, string itemId)
	{
		// A null or empty id clears the slot, and no event is raised.
		if (string.IsNullOrEmpty(itemId)){
			_SetItem(category, itemId);
			_items[category] = null;
			return;
		}

        Item item = Singleton<ItemDataManager>.Instance.GetItem(itemId);
        if (item == null)
        {
            // If the id is unknown, both the id and the cached item keep their old values.
            Debug.LogWarning("Item " + itemId + "not found");
            return;
        }

        SetItem(category,item);
	}

	/// <summary>
	/// Expects a non-null item, because item.id is read first. Every call raises EquipItem,
	/// including each one made by Refresh.
	/// </summary>
	public void SetItem(Item.Category category, Item item)
	{
		_SetItem(category,item.id);
		_items[category] = item;

		GameEventsManager.EquipItem(item);
	}

	public Item GetItem(Item.Category category)
	{
		Item item = _items[category];
		if (item != null) {
			return item;
		} else {
			// A null cache entry makes all six slots reload from their ids. An empty slot
			// therefore repeats the full reload on every call and still returns null.
			Refresh();
		}

		item = _items[category];
		return item;
	}

	public void ReduceBoosterDuration(Item.Category category){
		Item item = _items[category];
		if (item is Booster) {
			SaveManager.ReduceItemDuration (item.id);
		}
	}

	public int GetBoosterCurrentDuration(Item.Category category){
		Item item = _items[category];
		if (item is Booster) {
			return SaveManager.GetItemDuration(item.id);
		}
		return 0;
	}

	public int GetBoosterMaxDuration(Item.Category category){
		Item item = _items[category];
		if (item is Booster) {
			return (item as Booster).duration;
		}
		return 0;
	}

	public int[] GetBoosterDuration(Item.Category category){
		Item item = _items[category];
		if (item is Booster) {
			// Gives [current, max], where current comes from SaveManager and max from the
			// booster's duration. For example, 3 of 5 uses left gives [3, 5]. A slot that holds no
			// booster gives [0, 0].
			return new int[2] { GetBoosterCurrentDuration(category), GetBoosterMaxDuration(category) };
		}
		return new int[2];
	}

	public bool IsEquipped(Item.Category category, string itemId) {
		Item item = _items[category];
		if (item == null) {
			return false;
		}
		
		// Uses an exact, case-sensitive match. A null itemId gives false.
		return item.id.Equals(itemId);
	}
	
    public void Refresh()
    {
		SetItem(Item.Category.Hair, hairId);
		SetItem(Item.Category.FacialHair, facialHairId);
		SetItem(Item.Category.Boots, bootsId);
		SetItem(Item.Category.TrainingKit, trainingKitId);
		SetItem(Item.Category.Agent, agentId);
		SetItem(Item.Category.Trainer, trainerId);
	}
    public override string ToString()
    {
		return string.Format("[Equipment: hairId={0}, facialHairId={1}, bootsId={2}, trainingKitId={3}, agentId={4}, trainerId={5}]",
			hairId, facialHairId, bootsId, trainingKitId, agentId, trainerId);
	}



	#endregion
}
