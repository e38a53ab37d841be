/*
 * Drives a player Animator, and for cutscenes a camera Animator, from match, main-menu and
 * cutscene events. Awake turns each animation enum's member names into Animator hashes, so each
 * member name has to match a trigger name in the controller. Handlers clear all triggers of that
 * enum by name and then set one trigger by hash, picking random run and idle variants. The shared
 * flags isRun and isPersistence gate repeated run requests and cutscene animations. Which instance
 * reacts depends on animationType and on whether animatorGameObject is assigned and active.
 */
using UnityEngine;

public class PlayerAnimationView : MonoBehaviour
{
    private int[] matchAnimationHash = new int[(int)MatchAnimationState.Count];
    private int[] mainMenuAnimationHash = new int[(int)MainMenuAnimationState.Count];
    private int[] matchCutsceneAnimationHash = new int[(int)MatchCutsceneState.Count];
    public Animator playerAnimator;
    public Animator cameraAnimator;
    public MatchCameraPosition animationType;
    private bool isRun;
    private bool isPersistence;
    [SerializeField]
    private GameObject animatorGameObject;

    private void Awake()
    {
        // Each enum's Count member is passed only so its runtime type selects the enum; indexes 0
        // to Count-1 are hashed, which assumes members numbered contiguously from 0.
        Init<MatchAnimationState>(MatchAnimationState.Count, ref matchAnimationHash, (int)MatchAnimationState.Count);
        Init<MainMenuAnimationState>(MainMenuAnimationState.Count, ref mainMenuAnimationHash, (int)MainMenuAnimationState.Count);
        Init<MatchCutsceneState>(MatchCutsceneState.Count, ref matchCutsceneAnimationHash, (int)MatchCutsceneState.Count);
    }

    private void Init<T>(T enumT, ref int[] hash, int count)
    {
        for (int i = 0; i < count; i++)
        {
            hash[i] = Animator.StringToHash(GetAnimationName<T>(enumT, i));
        }
    }

    #region Events register

    private void OnEnable()
    {
        MatchEventsManager.OnPlayMatchAnimation += OnPlayMatchAnimation;
        GameEventsManager.OnPlayMainMenuAnimation += OnPlayMainMenuAnimation;
        MatchEventsManager.OnPlayCutsceneAnimation += OnPlayCutsceneAnimation;
        MatchEventsManager.OnSetAnimatorSpeed += OnSetAnimatorSpeed;
        MatchEventsManager.OnResetRunEvent += ResetRun;
        MatchEventsManager.OnEnableAnimationTriggerEvent += OnEnableAnimationTrigger;
        MatchEventsManager.OnDisableAnimationTriggerEvent += OnDisableAnimationTrigger;
        MatchEventsManager.OnDisableAnimationRunEvent += DisableRun;
    }

    private void OnDisable()
    {
        MatchEventsManager.OnPlayMatchAnimation -= OnPlayMatchAnimation;
        GameEventsManager.OnPlayMainMenuAnimation -= OnPlayMainMenuAnimation;
        MatchEventsManager.OnPlayCutsceneAnimation -= OnPlayCutsceneAnimation;
        MatchEventsManager.OnSetAnimatorSpeed -= OnSetAnimatorSpeed;
        MatchEventsManager.OnResetRunEvent -= ResetRun;
        MatchEventsManager.OnEnableAnimationTriggerEvent -= OnEnableAnimationTrigger;
        MatchEventsManager.OnDisableAnimationTriggerEvent -= OnDisableAnimationTrigger;
        MatchEventsManager.OnDisableAnimationRunEvent -= DisableRun;
    }

    #endregion
    
    public void OnEnableAnimationTrigger()
    {
        isPersistence = false;
    }

    public void OnDisableAnimationTrigger()
    {
        isPersistence = true;
    }

    /// <summary>
    /// Clears every trigger of the enum on the player animator, and for the cutscene enum on the
    /// camera animator too, so a trigger set earlier but not yet consumed cannot fire after the new
    /// one.
    /// </summary>
    private void ResetAnimator<T>(T enumT, int count)
    {
        for (int i = 0; i < count; i++)
        {
            playerAnimator.ResetTrigger(GetAnimationName<T>(enumT, i));
            if (enumT.GetType() == typeof(MatchCutsceneState))
            {
                cameraAnimator.ResetTrigger(GetAnimationName<T>(enumT, i));
            }
        }
    }

    /// <summary>
    /// Maps an index to a member name of whichever enum enumT's runtime type is; any other type
    /// gives an empty string.
    /// </summary>
    private string GetAnimationName<T>(T enumT, int i)
    {
        string animationName = string.Empty;
        if (enumT.GetType() == typeof(MainMenuAnimationState))
        {
            animationName = ((MainMenuAnimationState)i).ToString();
        }
        else if (enumT.GetType() == typeof(MatchAnimationState))
        {
            animationName = ((MatchAnimationState)i).ToString();
        }
        else if (enumT.GetType() == typeof(MatchCutsceneState))
        {
            animationName = ((MatchCutsceneState)i).ToString();
        }

        return animationName;
    }

    public void ResetRun()
    {
        isRun = false;
    }

    public void DisableRun()
    {
        isRun = true;
    }

    public void OnPlayMatchAnimation(MatchAnimationState matchAnimationState)
    {
        // Only the main-camera variant with an active player object reacts to match animations.
        if (animationType != MatchCameraPosition.Main || !playerAnimator.gameObject.activeSelf)
        {
            return;
        }

        ResetAnimator<MatchAnimationState>(MatchAnimationState.Count, (int)MatchAnimationState.Count);

        if (matchAnimationState == MatchAnimationState.Run)
        {
            // While isRun is set, by a run already playing or a received ball, further Run
            // requests are ignored until ResetRun or another animation clears it.
            if (isRun)
            {
                return;
            }

            int plainRunDraws = 10;
            // Range(0, 13) gives 0..12: 0..9 keep plain Run (10 in 13), while 10, 11 and 12 pick
            // Run2, Run3 and Run4 once each (1 in 13); only Run4 sends the Sprint camera trigger.
            int random = UnityEngine.Random.Range(0, plainRunDraws + 3);
            if (random < plainRunDraws)
            {
                matchAnimationState = MatchAnimationState.Run;
                MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Run);
            }
            if (random == plainRunDraws)
            {
                matchAnimationState = MatchAnimationState.Run2;
                MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Run);
            }
            if (random == (plainRunDraws + 1))
            {
                matchAnimationState = MatchAnimationState.Run3;
                MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Run);
            }
            if (random == (plainRunDraws + 2))
            {
                matchAnimationState = MatchAnimationState.Run4;
                MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Sprint);
            }

            isRun = true;
            playerAnimator.SetTrigger(matchAnimationHash[(int)matchAnimationState]);
        }
        else
        {
            if (matchAnimationState == MatchAnimationState.Idle)
            {
                MatchEventsManager.TriggerCameraAnimation(MatchCameraTrigger.Idle);
                // Range(0, 4) gives 0..3, so Idle and its three variants are each picked 1 in 4;
                // the camera gets the Idle trigger whichever is chosen.
                int random = UnityEngine.Random.Range(0, 4);
                if (random == 0)
                {
                    matchAnimationState = MatchAnimationState.Idle;
                }
                if (random == 1)
                {
                    matchAnimationState = MatchAnimationState.Idle2;
                }
                if (random == 2)
                {
                    matchAnimationState = MatchAnimationState.Idle3;
                }
                if (random == 3)
                {
                    matchAnimationState = MatchAnimationState.Idle4;
                }
            }

            // Receiving the ball sets isRun so the next Run request is skipped; any other non-run
            // animation clears it.
            if (matchAnimationState == MatchAnimationState.Receive_Ball)
            {
                isRun = true;
            }
            else
            {
                isRun = false;
            }

            playerAnimator.SetTrigger(matchAnimationHash[(int)matchAnimationState]);
        }

    }

    public void OnPlayMainMenuAnimation(MainMenuAnimationState mainMenuAnimationState)
    {
        // Views with animatorGameObject assigned skip menu animations, as do views with no camera
        // animator whose player object is inactive.
        if (animatorGameObject != null || (cameraAnimator == null && !playerAnimator.gameObject.activeSelf))
        {
            return;
        }

        playerAnimator.SetTrigger(mainMenuAnimationHash[(int)mainMenuAnimationState]);
    }

    public void OnPlayCutsceneAnimation(MatchCutsceneState matchCutsceneState)
    {
        if (isPersistence)
        {
            return;
        }

        // isRun is cleared even when this view then returns, so the next Run match animation plays
        // again.
        isRun = false;
        if (animatorGameObject == null || !animatorGameObject.activeSelf)
        {
            return;
        }

        ResetAnimator<MatchCutsceneState>(MatchCutsceneState.Count, (int)MatchCutsceneState.Count);

        playerAnimator.SetTrigger(matchCutsceneAnimationHash[(int)matchCutsceneState]);
        // Both animators get the same hash, so the camera controller needs triggers named like the
        // cutscene enum members.
        cameraAnimator.SetTrigger(matchCutsceneAnimationHash[(int)matchCutsceneState]);
    }

    public void OnSetAnimatorSpeed(float animatorSpeed)
    {
        // Changes the player animator only; the camera animator keeps its own speed.
        playerAnimator.speed = animatorSpeed;
    }

    public void PlaySoundTrainingStr()
    {
        AudioManager.PlaySound(AudioManager.AudioName.SFX_TrainingStr);
    }
}
