/*
 * Two bindable flags for the bottom tab bar, each backed by an observable Property that the data
 * binding watches; the context only stores what its owner assigns.
 */
using Slash.Unity.DataBind.Core.Data;

namespace Soccer.binding.contexts
{
	public class BottomTabsContext : Context {

		private Property<bool> isAnyMissionCompletedProperty = new Property<bool>();
		private Property<bool> isOfficialMatchReadyProperty = new Property<bool>();

		public bool IsAnyMissionCompleted {
			get { return isAnyMissionCompletedProperty.Value; }
			set { isAnyMissionCompletedProperty.Value = value; }
		}

		public bool IsOfficialMatchReady {
			get { return isOfficialMatchReadyProperty.Value; }
			set { isOfficialMatchReadyProperty.Value = value; }
		}
	}
}
