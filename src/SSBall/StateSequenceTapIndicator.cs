/*
 * Shows sequence-tap progress with three parts: the chances left, a countdown of whole seconds
 * rounded up, and a time slider tinted from green to yellow to red.
 */
using System;
using UnityEngine;
using zentemex.ui.ngui.utils;
using zentemex.ui.ngui;
namespace SSBall
{
    public class StateSequenceTapIndicator : BaseStateIndicator<StateSequenceTap.Data, StateSequenceTap.Progress>
    {
        //PUBLIC
        public UILabel availableChanceLabel;
        public UILabel remainingTimeLabel;
        public UISlider remainingTimeSlider;
        public UISprite remainingTimeForeground;

        protected override void onDataChange()
        {
        }

        protected override void onProgressChange()
        {
            availableChanceLabel.text = (data.chance - progress.wrongControl).ToString();
            remainingTimeLabel.text = Mathf.CeilToInt(data.statusToTimeOut - progress.currentTime).ToString();

            // timeLeft runs from 1 down to 0. Above 0.5 the colour goes from yellow to green;
            // below it, from red to yellow. Example: 0.25 gives Lerp(red, yellow, 0.5) and a
            // slider at one quarter.
            float timeLeft = (data.statusToTimeOut - progress.currentTime) / data.statusToTimeOut;
            remainingTimeSlider.value = timeLeft;
            if (timeLeft > 0.5f)
            {
                remainingTimeForeground.color = Color.Lerp(Color.yellow, Color.green, (timeLeft - 0.5f) / 0.5f);
            }
            else
            {
                remainingTimeForeground.color = Color.Lerp(Color.red, Color.yellow, timeLeft / 0.5f);
            }
        }
    }
}
