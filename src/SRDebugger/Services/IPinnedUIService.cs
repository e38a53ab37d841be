/*
 * Pinning options and the profiler on screen. The event passes each option whose pin state changes
 * along with a flag. Pin's order defaults to -1.
 */
using SRDebugger.Internal;

namespace SRDebugger.Services
{
    public interface IPinnedUIService
    {
        event System.Action<OptionDefinition, bool> OptionPinStateChanged; 

        bool IsProfilerPinned { get; set; }
        void Pin(OptionDefinition option, int order = -1);
        void Unpin(OptionDefinition option);
        void UnpinAll();
        bool HasPinned(OptionDefinition option);
    }
}
