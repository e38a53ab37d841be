/// <summary>
/// One step of the tutorial.
/// </summary>
public class TutorialEvent
{
	public TutorialType TutorialID;

	public TutorialEvent(TutorialType tutorialID)
	{
		TutorialID = tutorialID;
	}
}
