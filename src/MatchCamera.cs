/*
 * Moves the match camera between a rotating set of main viewpoints and fixed action viewpoints in
 * response to match events. OnSetCameraPosition reparents the camera to the chosen anchor
 * transform, zeroes its local pose and sets the field of view: 50 for Main and 75 for anything
 * else. For Main, a coroutine keeps hopping between random default anchors every four to seven
 * seconds until a non-main position clears isMain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.ootii.Messages;


public class MatchCamera : MonoBehaviour
{
    private const float MAIN_FOV = 50f;
    private const float CUTSCENE_FOV = 75f;

    [SerializeField] private Transform cameraTransform;
    [SerializeField] private Transform[] matchPosition;
    [SerializeField] private Transform[] defaultPosition;
    [SerializeField] private Camera camera;
    [SerializeField] private Animator cameraAnimator;

    private MatchCameraPosition matchCameraPosition;

    private bool isMain;

    #region Unity Event

    private void Awake()
    {
        // Starting from Count means any first request except Count gets past the equality check in
        // OnSetCameraPosition.
        matchCameraPosition = MatchCameraPosition.Count;
        isMain = true;
    }

    private void OnEnable()
    {
        MatchEventsManager.OnSetCameraPosition += OnSetCameraPosition;
        MatchEventsManager.OnTriggerCameraAnimation += OnTriggerCameraAnimation;
    }

    private void OnDisable()
    {
        MatchEventsManager.OnSetCameraPosition -= OnSetCameraPosition;
        MatchEventsManager.OnTriggerCameraAnimation -= OnTriggerCameraAnimation; 
    }

    private void LateUpdate()
    {
    }
    #endregion


    #region Event Listener

    private void OnTriggerCameraAnimation(MatchCameraTrigger matchCameraTrigger)
    {
    }

    private void OnSetCameraPosition(MatchCameraPosition matchCameraPosition)
    {
        // Repeating the current position returns early, so a second Main request does not start
        // another hopping coroutine.
        if (this.matchCameraPosition == matchCameraPosition) return;

        this.matchCameraPosition = matchCameraPosition;
        if (matchCameraPosition == MatchCameraPosition.Main)
        {
            // Change to main camera position
            cameraTransform.parent = defaultPosition[0];
            isMain = true;
            StartCoroutine(SetMainCameraPosition(0));
        }
        else
        {
            isMain = false;
            // The array is indexed by the enum's integer value, so its slots must follow the
            // enum's declaration order.
            cameraTransform.parent = matchPosition[(int)matchCameraPosition];
            cameraTransform.localPosition = Vector3.zero;
            cameraTransform.localEulerAngles = Vector3.zero;
        }

        cameraTransform.localPosition = Vector3.zero;
        cameraTransform.localEulerAngles = Vector3.zero;
        camera.fieldOfView = matchCameraPosition == MatchCameraPosition.Main ? MAIN_FOV : CUTSCENE_FOV;
        
    }

    /// <summary>
    /// Passing -1 picks a random default anchor; each run waits a random 4 to 7 seconds, checking
    /// isMain every frame, then starts itself again with -1.
    /// </summary>
    public IEnumerator SetMainCameraPosition(int defaultID = -1)
    {
        // Just get one to produce some variety
        if (defaultID == -1)
            defaultID = UnityEngine.Random.Range(0, defaultPosition.Length);

        cameraTransform.parent = defaultPosition[defaultID];
        cameraTransform.localPosition = Vector3.zero;
        cameraTransform.localEulerAngles = Vector3.zero;

        float waitTime = UnityEngine.Random.Range(4f, 7f);
        float countdown = 0;
        while (countdown < waitTime)
        {
            if (!isMain) yield break;
            yield return null;
            countdown += Time.deltaTime;
        }

        if (!isMain) yield break;
        StartCoroutine(SetMainCameraPosition());
    }
    #endregion
}
