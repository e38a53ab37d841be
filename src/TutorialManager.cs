using UnityEngine;

/// <summary>
/// The tutorial of a new career. Instance is null where no scene holds one.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public static TutorialManager Instance { get; private set; }

	public bool isTutorialCompleted;

	void Awake()
	{
		Instance = this;
	}
}
