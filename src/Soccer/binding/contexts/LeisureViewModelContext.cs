/*
 * Bindable state for the leisure window: the selected item's context and whether leisure is
 * allowed, plus HideWindow, which raises onHideWindow when it has subscribers.
 */
using System;
using Slash.Unity.DataBind.Core.Data;

namespace Soccer.binding.contexts
{
	public class LeisureViewModelContext : Context {
		public event Action onHideWindow;
		
		/// <summary>
		/// Holds a LeisureItemContext reference, so bindings can read that item's fields through
		/// it.
		/// </summary>
		private readonly Property<LeisureItemContext> selectedItemContext	= new Property<LeisureItemContext>();
		private readonly Property<bool> canLeisureContext					= new Property<bool>();

		public LeisureItemContext SelectedItemContext
		{
			get { return selectedItemContext.Value; }
			set { selectedItemContext.Value = value; }
		}

		public bool CanLeisure
		{
			get { return canLeisureContext.Value; }
			set { canLeisureContext.Value = value; }
		}

		public void HideWindow()
		{
			if(onHideWindow != null)
				onHideWindow();
		}
	}
}
