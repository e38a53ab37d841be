using UnityEngine;

/// <summary>
/// The tutorial of a new career. Its first step, INITIAL (tutorial 0), stands until the career's
/// character is created. Instance is null where no scene holds one.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public static TutorialManager Instance { get; private set; }

	public bool isTutorialCompleted
	{
		get { return !IsTutorialExist(); }
	}

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public bool IsTutorialExist()
	{
		return !SaveManager.isCharacterCreated;
	}

	public TutorialEvent PeekTopTutorial()
	{
		return new TutorialEvent(TutorialType.INITIAL);
	}
}
