/*
 * Debugger callback signatures, console placement and tab choices, plus a version constant. Being
 * const, the version string is copied into callers when they compile.
 */
namespace SRDebugger
{
    public delegate void ActionCompleteCallback(bool success);

    public delegate void VisibilityChangedDelegate(bool isVisible);

    public enum ConsoleAlignment
    {
        Top,
        Bottom,
    }

    public enum DefaultTabs
    {
        SystemInformation,
        Options,
        Console,
        Profiler,
        BugReporter,
    }

    public static class VersionInfo
    {
        public const string Version = "1.6.0";
    }
}
