// Stand-in for SRDebugger and SRF (the in-game debug panel): the types that the plug-in's
// interfaces in src/ name. Nothing of the panel runs here.
namespace SRDebugger
{
    public enum PinAlignment { TopLeft, TopRight, BottomLeft, BottomRight, CenterLeft, CenterRight, TopCenter, BottomCenter }
}

namespace SRDebugger.Services
{
    /// <summary>A bug report: what the player wrote, where to answer.</summary>
    public class BugReport
    {
        public string Email;
        public string UserDescription;
    }

    /// <summary>An entry of the system information panel.</summary>
    public class InfoEntry
    {
        public string Title;
        public object Value;
    }

    public interface IConsoleService { }
}

namespace SRDebugger.Internal
{
    /// <summary>An option the debug panel offers.</summary>
    public class OptionDefinition
    {
        public string Name;
    }
}

namespace SRF
{
    /// <summary>A buffer that keeps its last capacity items.</summary>
    public class CircularBuffer<T>
    {
        private readonly T[] items;
        private int start, count;

        public CircularBuffer(int capacity) { items = new T[capacity]; }

        public int Count { get { return count; } }

        public void PushBack(T item)
        {
            items[(start + count) % items.Length] = item;
            if (count < items.Length) count++; else start = (start + 1) % items.Length;
        }

        public T this[int index] { get { return items[(start + index) % items.Length]; } }
    }
}
