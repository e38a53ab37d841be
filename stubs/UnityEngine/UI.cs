// Stand-in for the Unity engine's UI (UnityEngine.UI): a Text holds its text.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}
