/*
 * Input-control contracts and enums. They cover tap results, control services that can be switched
 * on and off and report to a listener, and handlers told of activation. The enums name control,
 * tap and swipe kinds, player stats and mission slots.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SRF;

namespace SSBall
{
    public interface ITapResult
    {
        TapType GetTapType { get; }
        DateTime GetLastClick { get; }
        double GetTimeClick { get; }
        double GetHoldTime { get; }
        string ToString();
    }

    public delegate void ControlDelegate<T>(T result);
    public interface IControlComponentService<T>
    {
        bool IsActive { get; }
        void SetActive(bool isActive);
        void SetListener(ControlDelegate<T> callback);
    }


    public interface IControlComponentHandler
    {
        void ActivatedControl();
        void DeactivatedControl();
    }

    public enum ControlType
    {
        TAP = 0,
        DOUBLE_TAP = 1,
        SWIPE = 2,
        /// <summary>
        /// NULL is an ordinary member with value 3, not a null reference.
        /// </summary>
        NULL = 3
    }

    public enum TapType
    {
        TAP = 0,
        RELEASE = 1
    }

    public enum SwipeType
    {
        UP = 0,
        DOWN = 1,
        LEFT = 2,
        RIGHT = 3,
        HORIZONTAL = 4,
        VERTICAL = 5,
        DIAGONAL = 6,
    }

    public enum PlayerStateControl
    {
        STRENGTH = 0,
        SPEED = 1,
        SKILL = 2,
    }

    public delegate void StateDelegate(PlayerStateControl playerState, ControlResult result);

    public delegate void ControlSwipeDelegate<T>(T callback);

    public delegate void ControlTapDelegate<T>(T callback);

    public enum MissionSlot
    {
        /// <summary>
        /// MainMission sits at -1, so the sub missions keep the values 0 to 2.
        /// </summary>
        MainMission = -1,
        SubMission0 = 0,
        SubMission1 = 1,
        SubMission2 = 2,
    }
}
