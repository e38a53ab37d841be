/*
 * Bindable flags for the boost screen, plus two commands the view calls to raise notification
 * events. Each property keeps its value in a Property wrapper that the data binding observes, and
 * the context itself never sets any flag.
 */
using System;
using Slash.Unity.DataBind.Core.Data;

namespace Soccer.binding.contexts
{
	public class BoostViewContext : Context {
		/// <summary>
		/// Raised by ShowAdsNotification and ShowStarterPackNotification; each of those calls does
		/// nothing when no handler is subscribed.
		/// </summary>
		public event Action onShowAdsNotification;
		public event Action onShowStarterPackNotification;

		private Property<bool> isBootsAvailableProperty      = new Property<bool>();
		private Property<bool> isTrainerAvailableProperty    = new Property<bool>();
		private Property<bool> isAgentAvailableProperty      = new Property<bool>();
		private Property<bool> adsIsAvailableProperty        = new Property<bool>();
		/// <summary>
		/// Kept separate from adsIsAvailableProperty, so whether an ad is offered and whether its
		/// boost is active are two independent values.
		/// </summary>
		private Property<bool> adsBoostInEffectProperty      = new Property<bool>();
		private Property<bool> starterPackIsAvailableProperty = new Property<bool>();

		public bool IsBootsAvailable {
			get { return isBootsAvailableProperty.Value; }
			set { isBootsAvailableProperty.Value = value; }
		}

		public bool IsTrainerAvailable {
			get { return isTrainerAvailableProperty.Value; }
			set { isTrainerAvailableProperty.Value = value; }
		}

		public bool IsAgentAvailable {
			get { return isAgentAvailableProperty.Value; }
			set { isAgentAvailableProperty.Value = value; }
		}

		public bool AdsIsAvailable {
			get { return adsIsAvailableProperty.Value; }
			set { adsIsAvailableProperty.Value = value; }
		}

		public bool AdsBoostInEffect {
			get { return adsBoostInEffectProperty.Value; }
			set { adsBoostInEffectProperty.Value = value; }
		}

		public void ShowAdsNotification()
		{
			if(onShowAdsNotification != null)
				onShowAdsNotification();
		}

		public bool StarterPackIsAvailable {
			get { return starterPackIsAvailableProperty.Value; }
			set { starterPackIsAvailableProperty.Value = value; }
		}
		public void ShowStarterPackNotification()
		{
			if(onShowStarterPackNotification != null)
				onShowStarterPackNotification();
		}
	}
}
