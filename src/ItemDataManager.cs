using System.Collections.Generic;
using System.Linq;
using com.kleberswf.lib.core;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Loads the item catalogue from a JSON text asset under Resources and indexes it by item id. Each
/// entry names its item class in "$type".
/// </summary>
public class ItemDataManager : Singleton<ItemDataManager>
{
	private Dictionary<string, Item> _itemDatabase;
	public bool IsLoaded { get; private set; }

	public string dataLoadPath = "Data";
	public string dataFileName = "Items";

	[AdvancedInspector.Inspect]
	public void Load()
	{
		var path = System.IO.Path.Combine(dataLoadPath, dataFileName);
		var jsonText = Resources.Load<TextAsset>(path).text;

		JsonSerializerSettings settings = new JsonSerializerSettings();
		settings.TypeNameHandling = TypeNameHandling.Auto;
		// Iap keeps its constructors for subclasses.
		settings.ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor;
		settings.Converters.Add(new ObscuredValueConverter());

		var items = JsonConvert.DeserializeObject<List<Item>>(jsonText, settings);

		_itemDatabase = new Dictionary<string, Item>();
		foreach (var item in items)
		{
			_itemDatabase[item.id] = item;
		}

		IsLoaded = true;
	}

	/// <summary>
	/// Returns null for an unknown id.
	/// </summary>
	public Item GetItem(string id)
	{
		Item item;
		_itemDatabase.TryGetValue(id, out item);
		return item;
	}

	public List<Item> GetItems(Item.Category category)
	{
		return _itemDatabase.Values.Where(item => item.GetCategory() == category).ToList();
	}
}
