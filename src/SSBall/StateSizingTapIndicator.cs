/*
 * Shows remaining chances and remaining time for the sizing challenge; the time is the raw float
 * difference, so 10 − 7.25 shows as 2.75.
 */
namespace SSBall
{
	public class StateSizingTapIndicator : BaseStateIndicator<StateSizingTap.Data, StateSizingTap.Progress>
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
