/*
 * Service that exposes a Unity camera through a read-only property.
 */
using UnityEngine;

namespace SRDebugger.Services
{
    public interface IDebugCameraService
    {
        Camera Camera { get; }
    }
}
