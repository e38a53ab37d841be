/*
 * Bindable state for one leisure option: an id, a selected flag, an enabled flag, and energy and
 * money costs. SelectItem is wired to a UIToggle callback and reports the item to listeners of
 * onItemSelected.
 */
using System;
using Slash.Unity.DataBind.Core.Data;

namespace Soccer.binding.contexts
{
	public class LeisureItemContext : Context {
		public event Action<LeisureItemContext> onItemSelected;
	
		private readonly Property<string> idProperty       = new Property<string>();
		private readonly Property<bool> isSelectedProperty    = new Property<bool>();
		private readonly Property<bool> isEnabledProperty     = new Property<bool>();
		private readonly Property<int> costEnergyProperty     = new Property<int>();
		private readonly Property<int> costMoneyProperty      = new Property<int>();

		public string Id {
			get { return idProperty.Value; }
			set { idProperty.Value = value; }
		}

		public bool IsSelected {
			get { return isSelectedProperty.Value; }
			set { isSelectedProperty.Value = value; }
		}

		public bool IsEnabled {
			get { return isEnabledProperty.Value; }
			set { isEnabledProperty.Value = value; }
		}

		public int CostEnergy {
			get { return costEnergyProperty.Value; }
			set { costEnergyProperty.Value = value; }
		}

		public int CostMoney  {
			get { return costMoneyProperty.Value; }
			set { costMoneyProperty.Value = value; }
		}

		public void SelectItem()
		{
			// UIToggle.current is the toggle raising the callback, and returning when its value is
			// false means switching an option off raises no event.
			if (!UIToggle.current.value)
				return;

			if(onItemSelected != null)
				onItemSelected(this);
		}
	}
}
