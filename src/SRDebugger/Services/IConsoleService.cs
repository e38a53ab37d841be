/*
 * Handler signature that receives the console service which changed.
 */
namespace SRDebugger.Services
{
    public delegate void ConsoleUpdatedEventHandler(IConsoleService console);
}
