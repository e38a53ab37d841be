/*
 * Visibility, expanded state and top or bottom alignment of a docked console.
 */
namespace SRDebugger.Services
{
    public interface IDockConsoleService
    {
        bool IsVisible { get; set; }
        bool IsExpanded { get; set; }
        ConsoleAlignment Alignment { get; set; }
    }
}
