using System;
using Slash.Unity.DataBind.Core.Data;

namespace Soccer.binding.contexts
{
	/// <summary>
	/// One shop row: its item, its picture, whether it is owned and equipped. Selecting the row or
	/// destroying it is passed on to its listeners.
	/// </summary>
	public class ShopItemContext : Context {

		public event Action<ShopItemContext> onItemSelect;
		public event Action<ShopItemContext> onDestroy;

		private readonly Property<string> spriteNameProperty = new Property<string>();
		private readonly Property<bool> isOwnedProperty = new Property<bool>();
		private readonly Property<bool> isEquippedProperty = new Property<bool>();

		public Item Item { get; set; }
		public UIItem UiItem { get; set; }

		public string SpriteName { get { return spriteNameProperty.Value; } set { spriteNameProperty.Value = value; } }
		public bool IsOwned { get { return isOwnedProperty.Value; } set { isOwnedProperty.Value = value; } }
		public bool IsEquipped { get { return isEquippedProperty.Value; } set { isEquippedProperty.Value = value; } }

		public void SelectItem(ShopItemContext itemContext)
		{
			if (onItemSelect != null) onItemSelect(itemContext);
		}

		public void OnDestroy()
		{
			if (onDestroy != null) onDestroy(this);
		}
	}
}
