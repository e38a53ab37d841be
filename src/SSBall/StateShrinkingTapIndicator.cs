/*
 * Shows remaining chances and remaining time for the shrinking challenge. The time is rounded up
 * to whole seconds, so 10 − 7.2 = 2.8 shows as 3.
 */
using UnityEngine;

namespace SSBall
{
	public class StateShrinkingTapIndicator : BaseStateIndicator<StateShrinkingTap.Data, StateShrinkingTap.Progress>
	{
		public UILabel availableChanceLabel;
		public UILabel remainingTimeLabel;

		protected override void onDataChange()
		{

		}

		protected override void onProgressChange()
		{
			availableChanceLabel.text = (data.chance - progress.wrongControl).ToString();
			remainingTimeLabel.text = Mathf.CeilToInt(data.statusToTimeOut - progress.currentTime).ToString();
		}
	}
}
