/*
 * Bindable state for one boost icon. Setting CurrentDuration or MaxDuration recomputes both the
 * duration label and the permanent flag, so the two values can be assigned in any order.
 */
using Slash.Unity.DataBind.Core.Data;

namespace Soccer.binding.contexts
{
	/// <summary>
	/// -1 marks a permanent boost. Zero and positive values show progress as current/max.
	/// </summary>
	public class BoostIconContext : Context {

		private int _currentDuration;
		private int _maxDuration;

		private readonly Property<string> boostDurationProperty = new Property<string>();
		private readonly Property<string> iconNameProperty = new Property<string>();
		private readonly Property<bool> itemIsPermanentProperty = new Property<bool>();

		public int CurrentDuration {
			get {
				return _currentDuration;
			}
			set {
				_currentDuration = value;
				_UpdateDuration (); 
			}
		}

		public int MaxDuration {
			get {
				return _maxDuration;
			}
			set {
				_maxDuration = value;
				_UpdateDuration (); 
			}
		}

		private void _UpdateDuration()
		{
			// Any negative current value blanks the label, but only exactly -1 sets the permanent
			// flag; a current of 3 with a max of 5 shows "3/5".
			if (_currentDuration < 0) {
				BoostDuration = string.Empty; 
			} else {
				BoostDuration = _currentDuration + "/" + _maxDuration; 
			}

			itemIsPermanentProperty.Value = _currentDuration == -1;
		}

		public string BoostDuration {
			get { return boostDurationProperty.Value; }
			set { boostDurationProperty.Value = value; }
		}

		public string IconName {
			get { return iconNameProperty.Value; }
			set { iconNameProperty.Value = value; }
		}

		public bool ItemIsPermanent {
			get { return itemIsPermanentProperty.Value; }
			// A value set directly here is overwritten the next time either duration changes.
			set { itemIsPermanentProperty.Value = value; }
		}
	}
}
