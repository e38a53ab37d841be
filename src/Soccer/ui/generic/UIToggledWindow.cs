/*
 * Window linked to a UIToggle that it switches off before running the base hide sequence.
 */
using UnityEngine;
using AI = AdvancedInspector;

namespace Soccer.ui.generic {
    public class UIToggledWindow : UIWindow {
         [AI.Group("Toggled Window")]
         [AI.ReadOnly]
         public UIToggle toggle;
 
        public override void Hide() {
            toggle.Set(false, false);
            base.Hide();
        }
  }
}
