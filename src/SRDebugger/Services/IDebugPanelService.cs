/*
 * Debug panel control: load state, visibility with a change event, the active tab, which is
 * nullable, and opening or unloading.
 */
using System;
using SRF.Service;

namespace SRDebugger.Services
{
    public interface IDebugPanelService
    {
        event Action<IDebugPanelService, bool> VisibilityChanged;

        bool IsLoaded { get; }
        bool IsVisible { get; set; }
        DefaultTabs? ActiveTab { get; }

        void Unload();
        void OpenTab(DefaultTabs tab);
    }
}
