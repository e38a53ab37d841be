/*
 * Keypad PIN entry. The caller passes the required digits and a message, and the callback says
 * whether a valid PIN was entered. Cancelling is allowed unless allowCancel is false, and the
 * five-argument overload is marked obsolete.
 */
using System;
using System.Collections.Generic;

namespace SRDebugger.Services
{
    public delegate void PinEntryCompleteCallback(bool validPinEntered);

    public interface IPinEntryService
    {
        bool IsShowingKeypad { get; }

        void ShowPinEntry(IList<int> requiredPin, string message, PinEntryCompleteCallback callback, bool allowCancel = true);

        [Obsolete("blockInput param is deprecated (and ignored), please use overload without it.")]
        void ShowPinEntry(IList<int> requiredPin, string message, PinEntryCompleteCallback callback, bool blockInput, bool allowCancel);
    }
}
