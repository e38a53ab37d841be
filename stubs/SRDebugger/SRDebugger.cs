// Stand-in for SRDebugger and SRF (the in-game debug panel): the types that the plug-in's
// interfaces in src/ name. Nothing of the panel runs here.
namespace SRDebugger
{
    public enum PinAlignment { TopLeft, TopRight, BottomLeft, BottomRight, CenterLeft, CenterRight, TopCenter, BottomCenter }
}

namespace SRDebugger.Services
{
    /// <summary>A bug report.</summary>
    public class BugReport { }

    /// <summary>An entry of the system information panel.</summary>
    public class InfoEntry { }

    public interface IConsoleService { }
}

namespace SRDebugger.Internal
{
    /// <summary>An option the debug panel offers.</summary>
    public class OptionDefinition { }
}

namespace SRF
{
    /// <summary>A buffer that keeps its last items (the profiler's frames).</summary>
    public class CircularBuffer<T> { }
}
