/*
 * Switch and pin position for the debugger's on-screen trigger.
 */
namespace SRDebugger.Services
{
    public interface IDebugTriggerService
    {
        bool IsEnabled { get; set; }
        PinAlignment Position { get; set; }
    }
}
