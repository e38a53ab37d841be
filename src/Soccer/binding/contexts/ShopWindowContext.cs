using Slash.Unity.DataBind.Core.Data;

namespace Soccer.binding.contexts
{
	/// <summary>
	/// The shop's selected row. Its button equips the item when it is owned and asks to buy it when
	/// it is not.
	/// </summary>
	public class ShopWindowContext : Context {

		private readonly Property<ShopItemContext> currentItemContextProperty = new Property<ShopItemContext>();

		public ShopItemContext CurrentItemContext
		{
			get { return currentItemContextProperty.Value; }
		}

		public void SetCurrentItemContext(ShopItemContext itemContext)
		{
			currentItemContextProperty.Value = itemContext;
		}

		public void BuyOrEquip()
		{
			Item item = CurrentItemContext.Item;
			if (SaveManager.HasItem(item.id)) {
				GameEventsManager.ObtainItem(item);
			} else {
				GameEventsManager.TryToBuyItem(item);
			}
		}
	}
}
