using UnityEngine;

/// <summary>
/// Scrolls the pitch's texture to show the players running, at scrollSpeed.
/// </summary>
public class ScrollingUV : MonoBehaviour
{
	public float scrollSpeed;
}
