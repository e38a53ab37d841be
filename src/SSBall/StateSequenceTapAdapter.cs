/*
 * Binds StateSequenceTap.Data to BaseStateAdapter and adds no members of its own.
 */
using ArabicSupport;
using DarkTonic.MasterAudio;
using zentemex.ui.ngui.utils;
using UnityEngine;
using DG.Tweening;
namespace SSBall
{
    public class StateSequenceTapAdapter : BaseStateAdapter<StateSequenceTap.Data>
    {

    }
}
