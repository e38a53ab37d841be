/*
 * Shows hold-and-release progress in two labels: chances left (chance minus wrong releases) and
 * the seconds left as an unrounded float.
 */
using System;
using UnityEngine;
using zentemex.ui.ngui.utils;
using zentemex.ui.ngui;
namespace SSBall
{
    public class StateHoldAndReleaseIndicator : BaseStateIndicator<StateHoldAndRelease.Data, StateHoldAndRelease.Progress>
    {
        //PUBLIC
        public UILabel availableChanceLabel;
        public UILabel remainingTimeLabel;

        protected override void onDataChange()
        {

        }

        protected override void onProgressChange()
        {
            availableChanceLabel.text = (data.chance - progress.wrongControl).ToString();
            // Example: with a limit of 10 and 3.25 seconds elapsed, the label shows 6.75.
            remainingTimeLabel.text = (data.statusToTimeOut - progress.currentTime).ToString();
        }
    }
}
