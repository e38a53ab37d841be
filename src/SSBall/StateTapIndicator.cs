/*
 * Shows remaining chances and remaining seconds for the slider challenge as raw differences;
 * chance 3 with 1 wrong tap shows 2.
 */
namespace SSBall
{
	public class StateTapIndicator : BaseStateIndicator<StateTap.Data, StateTap.Progress>
	{
		public UILabel availableChanceLabel;
		public UILabel remainingTimeLabel;

		protected override void onDataChange()
		{

		}

		protected override void onProgressChange()
		{
			availableChanceLabel.text = (data.chance - progress.wrongControl).ToString();
			remainingTimeLabel.text = (data.statusToTimeOut - progress.currentTime).ToString();
		}
	}
}
