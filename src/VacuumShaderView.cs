using UnityEngine;

/// <summary>
/// The curved-world look of the pitch: how fast the world moves past, and whether it is curved at
/// all (it is not during cutscenes).
/// </summary>
public class VacuumShaderView : MonoBehaviour
{
	public static bool isCurved { get; private set; }

	public float moveSpeed;

	public static void ToggleCurveState(bool isCurved)
	{
		VacuumShaderView.isCurved = isCurved;
	}
}
