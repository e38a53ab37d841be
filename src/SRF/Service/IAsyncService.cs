/*
 * Lets a service report whether it has finished loading.
 */
namespace SRF.Service
{
    public interface IAsyncService
    {
        bool IsLoaded { get; }
    }
}
