/*
 * Draws rapid-tap progress with three parts. A bar is filled by currentStatus over statusToWin, a
 * label counts down whole seconds, and a time slider is tinted from green to yellow to red.
 */
using System;
using UnityEngine;
using zentemex.ui.ngui.utils;
using zentemex.ui.ngui;
namespace SSBall
{
    public class StateRapidTapIndicator : BaseStateIndicator<StateRapidTap.Data, StateRapidTap.Progress>
    {
        //PUBLIC
        public zentemex.ui.ngui.UIBar progressBar;
        public UILabel remainingTimeLabel;
        public UISlider remainingTimeSlider;
        public UISprite remainingTimeForeground;

        protected override void onDataChange()
        {

        }

        protected override void onProgressChange()
        {
            progressBar.fillAmount = progress.currentStatus / data.statusToWin;
            // CeilToInt rounds up, so 0.8 seconds left shows 1 and 9.2 seconds left shows 10.
            remainingTimeLabel.text = Mathf.CeilToInt(data.statusToTimeOut - progress.currentTime).ToString();
            float yellowToGreen = 0.7f;
            float timeLeft = (data.statusToTimeOut - progress.currentTime)/data.statusToTimeOut;
            remainingTimeSlider.value = timeLeft;
            // Above 70% of the time left, the colour goes from yellow to green; below it, from red
            // to yellow. Example: timeLeft 0.85 gives (0.85 − 0.7) / 0.3 = 0.5, halfway to green.
            if (timeLeft > yellowToGreen)
            {
                remainingTimeForeground.color = Color.Lerp(Color.yellow, Color.green, (timeLeft - yellowToGreen) / (1f - yellowToGreen));
            }
            else
            {
                remainingTimeForeground.color = Color.Lerp(Color.red, Color.yellow, timeLeft / yellowToGreen);
            }
        }
    }
}
