// Stand-in for NGUI: UIInput, a text field that holds what the player typed.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string value = "";
}
