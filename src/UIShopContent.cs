/*
 * Builds and maintains one shop tab's item grid for a single category. PopulateItems clears the
 * grid, loads item data if needed, sorts items by currency then price, and creates a UIItem for
 * each item except non-consumable IAPs. Each row is recorded in a dictionary and a list that the
 * event handlers use to find it. While enabled, equip, obtain and deplete events for this category
 * update the matching rows' owned and equipped flags. Enabling also selects a row: the one
 * remembered from before, else the equipped item's, else the first.
 */
using System.Collections.Generic;
using System.Linq;
using AdvancedInspector;
using zentemex.binding;
using Soccer.binding.contexts;
using UnityEngine;
using UnityEngine.UI;

public class UIShopContent : MonoBehaviour {
	private List<Item> _items;
	private List<UIItem> _uiItems;

	public UIGrid grid;

	public Item.Category itemCategory;
	public UIScrollView scrollView;
	[DontAllowSceneObject]
	public UIItem uiItemPrefab;

	[ReadOnly, Inspect]
	public UIItem equippedItem;

	private Dictionary<Item, UIItem> _dict;
	private ShopWindowContext _shopWindowContext;
	private UIItem _selectedItem;

	void Awake(){
		_shopWindowContext = ContextUtils.GetContext<ShopWindowContext> (GetComponent<Slash.Unity.DataBind.Foundation.Providers.Getters.ContextGetter> ());
		PopulateItems ();
	}

	[Inspect]
	public void PopulateItems() {
		// Clearing first resets _dict and _uiItems, which every later step and handler relies on.
		ClearItems();
		if (!ItemDataManager.Instance.IsLoaded) {
			ItemDataManager.Instance.Load();
		}

		_items = ItemDataManager.Instance.GetItems(itemCategory);
		// The null-conditional keeps a missing category null, so the check below can warn and
		// return with an empty grid.
		_items = _items?.OrderBy (o => o.currency).ThenBy (o => o.price).ToList ();

		if (_items == null)
		{
			Debug.LogWarning("Item of category " + itemCategory + " not found in database");
			return;
		}
		Equipment equipment = GameManager.Instance.player.Equipment;
		foreach (Item item in _items) {
			Item.Category cat = item.GetCategory();
			if (cat == Item.Category.Iap) {
				Iap iap = (Iap)item;
				if (iap.iapType == Iap.IapType.NonConsumable) {
					// Non-consumable IAPs get no row in the grid.
					continue;
				}
			}
			GameObject itemGo = NGUITools.AddChild (grid.gameObject, uiItemPrefab.gameObject);
			UIItem uiItem = itemGo.GetComponent<UIItem>();
			itemGo.name = item.itemName;

			uiItem.SetItem (item);
			// Overwriting rather than adding means an item key seen twice keeps the latest row
			// without throwing.
			if (_dict.ContainsKey (item)) {
				_dict [item] = uiItem;
			} else {
				_dict.Add (item, uiItem);
			}


			// IAP rows skip the equipped and owned state.
			if (cat != Item.Category.Iap) {
				// UI update
				bool isEquipped = equipment.IsEquipped (item.GetCategory (), item.id);
				if (isEquipped) {
					// Sets equippedItem and its highlight before the context flag is written
					// below.
					_OnItemEquipped (item);
				}
				uiItem.context.IsEquipped = isEquipped;
				uiItem.context.IsOwned = SaveManager.HasItem (item.id);
			}

			// Row contexts report selection and destruction back here; _OnItemDestroy removes both
			// handlers.
			uiItem.context.onItemSelect += _OnItemSelect;
			uiItem.context.onDestroy += _OnItemDestroy;
			_uiItems.Add (uiItem);

		}
		// Scrolling is enabled only when there are more than five rows.
		scrollView.enabled = _uiItems.Count > 5;
		grid.Reposition ();
	}

	private void _OnItemSelect(ShopItemContext itemContext) {
		_selectedItem = itemContext.UiItem;
		GameEventsManager.SelectEquipment (itemContext.Item);
		_shopWindowContext.SetCurrentItemContext (itemContext);
	}

	[Inspect]
	public void ClearItems() {
		NGUITools.DestroyChildren(grid.transform);
		_dict = new Dictionary<Item, UIItem> ();
		_uiItems = new List<UIItem> ();
	}

	void OnEnable() {
		GameEventsManager.ShopTab (itemCategory);
		GameEventsManager.OnItemEquipped += _OnItemEquipped;
		GameEventsManager.OnItemObtained += _OnItemObtained;
		GameEventsManager.OnItemDepleted += _OnItemDepleted;
		_SelectItem ();
	}

	void OnDisable() {
		GameEventsManager.OnItemEquipped -= _OnItemEquipped;
		GameEventsManager.OnItemObtained -= _OnItemObtained;
		GameEventsManager.OnItemDepleted -= _OnItemDepleted;
	}

	/// <summary>
	/// Marks a depleted item as neither owned nor equipped. Items of other categories, or without a
	/// row, are ignored.
	/// </summary>
	void _OnItemDepleted(string itemId) {
		Item item = ItemDataManager.Instance.GetItem (itemId);
		if (item.GetCategory () != itemCategory) return;
		UIItem uiItem;
		_dict.TryGetValue (item, out uiItem);
		if (uiItem != null) {
			uiItem.context.IsOwned = false;
			uiItem.context.IsEquipped = false;
		}
	}
		
	private void _OnItemDestroy(ShopItemContext itemContext) {
		itemContext.onDestroy -= _OnItemDestroy;
		itemContext.onItemSelect -= _OnItemSelect;
	}

	private void _OnItemEquipped(Item item) {
		if (item.GetCategory () != itemCategory) return;

		// Clears the previous highlight before TryGetValue overwrites equippedItem, which becomes
		// null if the item has no row.
		if (equippedItem != null) {
			equippedItem.context.IsEquipped = false;	
		}

		_dict.TryGetValue (item, out equippedItem);
		if (equippedItem != null) {
			equippedItem.context.IsEquipped = true;
		}


	}

	private void _OnItemObtained(Item item) {
		if (item.GetCategory () != itemCategory) return;

		UIItem uiItem;
		_dict.TryGetValue (item, out uiItem);
		if (uiItem != null)
			uiItem.context.IsOwned = true;
	}

	private void _SelectItem() {
		// A row is chosen only when none is remembered; a selection from an earlier enable is
		// reused as is.
		if (_selectedItem == null) {
			if (Debug.isDebugBuild) Debug.Log ("Selected item: " + _selectedItem);

			if (itemCategory != Item.Category.Iap) {
				Item item = SaveManager.Player.Equipment.GetItem (itemCategory);
				string id = item == null ? string.Empty : item.id;

				// Prefers the row of the saved equipped item for this category; otherwise, and on
				// IAP tabs, the first row is used.
				if (!string.IsNullOrEmpty (id) && _uiItems.Exists(x => x.item.id == id)) {
					_selectedItem = _uiItems.Find (x => x.item.id == id);

				} else {
					_selectedItem = _uiItems [0];
				}
			} else {
				_selectedItem = _uiItems [0];
			}


			foreach (UIItem item in _uiItems) {
				if (item == _selectedItem) {
					continue;
				}

				// Every other toggle is turned off before the chosen one is turned on.
				item.toggle.Set (false, true);
			}

			_selectedItem.toggle.Set (true, true);
		}

		// Calls the row context's selection each time the tab is enabled, whether the row was just
		// chosen or remembered.
		_selectedItem.context.SelectItem (_selectedItem.context);
	}

}
