/*
 * Base NGUI window that shows and hides itself with optional tweener sequences and raises begin
 * and complete events around each transition. Hide defers deactivation and HideComplete until the
 * hide tween ends, or runs them at once when there is no tween. While shown, the window is
 * registered as a back-button listener with UIManager and any collisionBlocker collider is
 * disabled; HideComplete turns that collider back on. Subclasses extend it by overriding Show,
 * Hide and Awake or by subscribing to the four window events.
 */
using UnityEngine;
using zentemex.ui.ngui.tweening;
using com.kleberswf.lib.core;
using System;
using AI = AdvancedInspector;

namespace Soccer.ui.generic {
    public class UIWindow : MonoBehaviour, IBackButtonListener, IUiElement {
        [AI.Group("UIWindow")]
        public UIWidget collisionBlocker;
        [AI.Group("UIWindow")]
        public bool AutoPlayShow;

        [AI.Group("UIWindow/Tweening")]
        [SerializeField]
        private bool _isReverse;
        [AI.Inspect("_isNotReverse")]
        [AI.Group("UIWindow/Tweening")]
        public NGUITweenerSequence hideSequence;
        [AI.Group("UIWindow/Tweening")]
        public NGUITweenerSequence showSequence;

        [HideInInspector]
        public GameEventsManager.WindowEvent onShowBegins;
        [HideInInspector]
        public GameEventsManager.WindowEvent onShowComplete;
        [HideInInspector]
        public GameEventsManager.WindowEvent onHideBegins;
        [HideInInspector]
        public GameEventsManager.WindowEvent onHideComplete;

        [AI.Group("UIWindow")]
        public bool registerToBackButtonHandle = true;

        [AI.Group("UIWindow")]
        public bool bringForward = true;
       
        private bool _isNotReverse() {
            return !_isReverse;
        }

        protected virtual void Awake() {

        }

        /// <summary>
        /// Start runs once after Awake and before the first Update, so an AutoPlayShow window shows
        /// itself as soon as it starts.
        /// </summary>
        void Start() {
            if (AutoPlayShow) {
                Show();
            }
        }

        [AI.Inspect]
        [AI.Group("UIWindow")]
        public virtual void Show() {
            ShowBegins(this);
            NGUITools.SetActive(gameObject, true);

            // With no showSequence, ShowComplete fires at once.
            Action onShowCompleteAction = () => {
                ShowComplete(this);
            };

            if (showSequence != null) {
                showSequence.PlayForward(onShowCompleteAction);
                showSequence.PlayForward();
            } else {
                onShowCompleteAction();
            }
        }

        [AI.Inspect]
        [AI.Group("UIWindow")]
        public virtual void Hide() {
            HideBegins(this);

            // Deactivation lives in the completion callback so the object stays active, and
            // visible, while the hide tween plays.
            Action onHideCompleteAction = () => {
                NGUITools.SetActive(gameObject, false);
                HideComplete(this);
            };

            if (_isReverse) {
                if (showSequence != null) {
                    showSequence.PlayBackwards(onHideCompleteAction);
                } else {
                    onHideCompleteAction();
                }

            } else if (hideSequence != null) {
                hideSequence.PlayForward(onHideCompleteAction);
            } else {
                onHideCompleteAction();
            }
        }

        public virtual void ToggleShow() {
            // isActiveAndEnabled stays true during a hide tween, so toggling mid-hide starts
            // another Hide rather than a Show.
            if (isActiveAndEnabled) {
                Hide();
            } else {
                Show();
            }
        }

        public void ShowBegins(UIWindow window) {
            if (onShowBegins != null) {
                onShowBegins(this);
            }
            // The window is added to UIManager's back-button listeners on every show; HideBegins
            // makes the matching UIManager call when it hides.
            if (registerToBackButtonHandle) {
                Singleton<UIManager>.Instance.AddBackButtonListener(this);
            }
            if (bringForward) {
                NGUITools.BringForward(gameObject);
            }

            if (collisionBlocker != null && collisionBlocker.hasBoxCollider) {
                collisionBlocker.GetComponent<Collider>().enabled = false;
            }
        }

        public void ShowComplete(UIWindow window) {
            if (onShowComplete != null) {
                onShowComplete(this);
            }
        }

        public void HideBegins(UIWindow window) {
            if (onHideBegins != null) {
                onHideBegins(this);
            }
            // Unlike ShowBegins, this also checks that the UIManager instance is present before
            // calling it.
            if (registerToBackButtonHandle && Singleton<UIManager>.Instance) {
                Singleton<UIManager>.Instance.GetLastBackButtonListener(true);
            }
        }

        public void HideComplete(UIWindow window) {
            if (onHideComplete != null) {
                onHideComplete(this);
            }

            // Re-enables the blocker collider and brings its object forward, after the window's
            // onHideComplete listeners have run.
            if (collisionBlocker != null && collisionBlocker.hasBoxCollider) {
                collisionBlocker.GetComponent<Collider>().enabled = true;
                NGUITools.BringForward(collisionBlocker.gameObject);
            }
        }

        public virtual void OnBackButton() {
            Debug.Log("OnBackButton: " + this);
            Hide();
        }
    }
}
