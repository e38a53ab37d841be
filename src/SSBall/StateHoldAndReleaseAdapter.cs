/*
 * Binds StateHoldAndRelease.Data to the shared BaseStateAdapter behaviour and adds no members.
 */
using ArabicSupport;
using DarkTonic.MasterAudio;
using zentemex.ui.ngui.utils;
using UnityEngine;
using DG.Tweening;
namespace SSBall
{
    public class StateHoldAndReleaseAdapter : BaseStateAdapter<StateHoldAndRelease.Data>
    {

    }
}
