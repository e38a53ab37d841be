// Stand-in for the kleberswf library's Singleton (com.kleberswf.lib.core): a MonoBehaviour of which
// one instance lives at a time; asking for it finds the one in the scene or creates its object, kept
// across scene loads.
using UnityEngine;

namespace com.kleberswf.lib.core
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(go);
                        _instance = go.AddComponent<T>();
                    }
                }
                return _instance;
            }
        }
    }
}
