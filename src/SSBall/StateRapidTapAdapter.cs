/*
 * Binds StateRapidTap.Data to BaseStateAdapter; its Awake override only calls the base Awake.
 */
using ArabicSupport;
using DarkTonic.MasterAudio;
using zentemex.ui.ngui.utils;
using UnityEngine;
using DG.Tweening;
namespace SSBall
{
    public class StateRapidTapAdapter : BaseStateAdapter<StateRapidTap.Data>
    {
        protected override void Awake()
        {
            base.Awake();
        }
    }
}
