/*
 * Key-based storage: typed load with a default value, save, an existence check, and deletion of
 * one key or all.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SRF;

namespace SSBall
{
    public interface IPersistance
    {
        T load<T>(string id, T defaultValue);

        void save<T>(string id, T data);

        bool exist(string id);

        void deleteKey(string id);

        void deleteAll();
    }
}
