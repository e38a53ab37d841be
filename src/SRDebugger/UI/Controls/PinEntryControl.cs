#if UNITY_5_4_OR_NEWER
// Empty using so we can #if out unused default using statements
#endif
using System.Collections.Generic;
using SRF;
using SRF.UI;
using SRF.UI.Layout;
using SRDebugger.Internal;
using UnityEngine;
using UnityEngine.UI;

namespace SRDebugger.UI.Controls
{
    public delegate void PinEntryControlCallback(IList<int> result, bool didCancel);
}
