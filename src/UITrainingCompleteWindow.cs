/*
 * Animates the result of a training session. The trained stat counts up while its "+ N" label
 * counts down, then the mood bar, face and percentage move to the new mood. Each enable resets
 * labels, scales and the paused tap-to-continue pulse. CompleteTraining builds and plays one
 * DOTween sequence whose completion enables the tap collider and starts the pulse, while hiding
 * disables the collider and container at once through onHideBegins. Player data is read from
 * GameManager when training completes, and the stats themselves are never written here.
 */
using UnityEngine;
using zentemex.ui.ngui;
using DG.Tweening;
using Soccer.ui.generic;
using zentemex.extensions;
using com.kleberswf.lib.core;
using AI = AdvancedInspector;

public class UITrainingCompleteWindow : UIWindow{
    [SerializeField]
    [AI.Group("TrainingComplete/Display")]
    private GameObject _container;
 
    [AI.Group("TrainingComplete/Display")]
    [SerializeField]
    private UILabel _strengthResult;
    [SerializeField]
    [AI.Group("TrainingComplete/Display")]
    private UILabel _strengthAdd;

    [SerializeField]
    [AI.Group("TrainingComplete/Display")]
    private UILabel _speedResult;
    [AI.Group("TrainingComplete/Display")]
    [SerializeField]
    private UILabel _speedAdd;

    [AI.Group("TrainingComplete/Display")]
    [SerializeField]
    private UILabel _skillResult;
    [AI.Group("TrainingComplete/Display")]
    [SerializeField]
    private UILabel _skillAdd;

    [AI.Group("TrainingComplete/Display")]
    [SerializeField]
    private UIBar _moodBar;
    [SerializeField]
    [AI.Group("TrainingComplete/Display")]
    private UISprite _moodFaceSprite;
    [AI.Group("TrainingComplete/Display")]
    [SerializeField]
    private UILabel _moodLabel;
    [AI.Group("TrainingComplete/Display")]
    [SerializeField]
    private UILabel _moodAddLabel;

    [AI.Group("TrainingComplete/Display")]
    [SerializeField]
    private Collider tapCollider;
    [AI.Group("TrainingComplete/Display")]
    [SerializeField]
    private UILabel tapToContinueLabel;

    private Tweener _alphaTweener;

    void OnEnable() {
        // Resetting on every enable returns labels and scales left over from a previous training
        // to their starting state.
        _Reset();
        onHideBegins += _OnHideBegins;
        Player player = Singleton<GameManager>.Instance.player;

        if (player != null) {
            _moodFaceSprite.spriteName = player.GetMoodFace();
        }
    }

    void OnDisable() {
        onHideBegins -= _OnHideBegins;
    }

    private void _OnHideBegins(UIWindow window) {
        // Blocks further taps as soon as hiding starts, before the hide tween finishes.
        tapCollider.enabled = false;
        NGUITools.SetActive(_container, false);
    }

    private void _Reset() {
        NGUITools.SetActive(_strengthAdd.gameObject, false);
        NGUITools.SetActive(_speedAdd.gameObject, false);
        NGUITools.SetActive(_skillAdd.gameObject, false);
        tapToContinueLabel.alpha = 0;
        // Kills the previous pulse so two fade tweens never drive the label at once.
        if (_alphaTweener != null) {
            _alphaTweener.Kill();
        }
        // Pulses the tap label between 0 and 1 alpha every 0.5s, looping without end, once the
        // training sequence restarts it.
        _alphaTweener = tapToContinueLabel.DOFade(1, 0.5f).SetLoops(-1, LoopType.Yoyo).Pause();
        _strengthResult.transform.localScale = _skillResult.transform.localScale =
         _speedResult.transform.localScale = Vector3.one;
        NGUITools.SetActive(_moodAddLabel.gameObject, false);
        _moodAddLabel.transform.localScale = Vector3.one;
    }

    public void CompleteTraining(AttributType attType, int statsIncrease, int moodChange, bool isSuccess) {
        // Any attribute other than Strength, Speed or Skill returns before the container shows,
        // which also keeps labelAdd non-null below.
        if (attType != AttributType.Strength && attType != AttributType.Speed && attType != AttributType.Skill) {
            return;
        }

        NGUITools.SetActive(_container, true);
        Player player = Singleton<GameManager>.Instance.player;

        // All three result labels are refreshed from the player's current base values; only the
        // trained one is then animated.
        _strengthResult.text = player.BaseStrength.ToString();
        _speedResult.text = player.BaseSpeed.ToString();
        _skillResult.text = player.BaseSkill.ToString();

        int baseStats = 0;
        UILabel labelResult = null;
        UILabel labelAdd = null;

        switch (attType) {
            case AttributType.Strength:
                baseStats = player.BaseStrength;
                labelResult = _strengthResult;
                labelAdd = _strengthAdd;
                break;

            case AttributType.Speed:
                baseStats = player.BaseSpeed;
                labelResult = _speedResult;
                labelAdd = _speedAdd;
                break;

            case AttributType.Skill:
                baseStats = player.BaseSkill;
                labelResult = _skillResult;
                labelAdd = _skillAdd;
                break;
        }

        NGUITools.SetActive(labelAdd.gameObject, true);

        Sequence sequence = DOTween.Sequence();
        // remainingStatsIncrease and baseStats are locals captured by the tween lambdas, which
        // write each step into them and then into the labels.
        int remainingStatsIncrease = statsIncrease;
        labelAdd.text = "+ " + remainingStatsIncrease;

        float startingMoodRatio = player.GetMoodRatio();
        _moodBar.fillAmount = startingMoodRatio;
        float shownMoodRatio = startingMoodRatio;
        _moodLabel.text = (int) (shownMoodRatio*100f) + "%";

        float targetMood = Player.GetMoodRatio(player.Mood + moodChange);
        _moodFaceSprite.spriteName = player.GetMoodFace();

        // If the change would take mood below zero, the label shows the loss of the current mood
        // instead: Mood 20 with change -30 shows "-20%".
        if (player.Mood + moodChange < 0) {
            _moodAddLabel.text = -player.Mood + "%";
        } else {
            _moodAddLabel.text = moodChange + "%";
        }

        // The sequence opens with a short punch of the "+ N" label after a 0.1s delay.
        sequence.Append(labelAdd.transform
            .DOPunchScale(new Vector3(1.1f, 1.1f, 1.1f), 0.15f, 10, 1).SetDelay(0.1f));

        Sequence statsSeq = DOTween.Sequence();
        // The count lasts 0.05s per point, clamped to 0.1 to 0.25s: 3 points take 0.15s, 1 point
        // 0.1s, and 10 points 0.25s.
        float totalTime = Mathf.Clamp(statsIncrease*0.05f, 0.1f, 0.25f);
        // Counts the result label from the base value to base plus the increase, for example 40 to
        // 43, starting after a one-second delay.
        statsSeq.Append(DOTween.To(
            () => baseStats,
            x => { baseStats = x; },
            baseStats + statsIncrease, totalTime
        )
            .SetEase(Ease.Linear)
            .OnUpdate(delegate {
                labelResult.text = baseStats.ToString();
            }).SetDelay(1));

        // Joined to the count-up so the "+ N" label drains to 0 alongside it and hides when done.
        statsSeq.Join(DOTween.To(
                () => remainingStatsIncrease,
                x => { remainingStatsIncrease = x; },
                0, totalTime
            )
                .SetEase(Ease.Linear)
                .OnUpdate(delegate {
                    labelAdd.text = "+ " + remainingStatsIncrease;
                }).OnComplete(delegate {
                    NGUITools.SetActive(labelAdd.gameObject, false);
                }));
        
        sequence.Append(statsSeq);
        sequence.Append(
            _moodAddLabel.transform
            .DOPunchScale(new Vector3(1.1f, 1.1f, 1.1f), 0.15f, 10, 1)
         )
            .OnStart(delegate {
                // OnStart is chained onto the sequence itself, so the mood change label appears when
                // the whole sequence starts.
                NGUITools.SetActive(_moodAddLabel.gameObject, true);
            });

        // Moves the bar from the starting ratio to the target over 0.15s, updating face and
        // percentage on each step; at the end the face is set from the exact target.
        sequence.Append(DOTween.To(
                    () => shownMoodRatio,
                    x => { shownMoodRatio = x; },
                    targetMood, 0.15f
                ).OnUpdate(delegate {
                    _moodBar.fillAmount = shownMoodRatio;
                    _moodFaceSprite.spriteName = Player.GetMoodFaceByRatio(shownMoodRatio);
                    _moodLabel.text = Mathf.RoundToInt(shownMoodRatio*100f) + "%";
                }).OnComplete(delegate {
                    if (Debug.isDebugBuild) {
                        Debug.Log(Player.GetMoodFaceByRatio(targetMood));
                    }
                    _moodFaceSprite.spriteName = Player.GetMoodFaceByRatio(targetMood);
                }));
        // Only after every step has played can the player tap to continue, with the label pulsing.
        sequence.OnComplete(delegate {
            tapCollider.enabled = true;
            _alphaTweener.Restart(true);
        });
        sequence.Play();

        // The sound plays as soon as CompleteTraining is called, not when the sequence ends.
        AudioManager.PlaySound(isSuccess ? AudioManager.AudioName.WinGame : AudioManager.AudioName.Whistle);
    }
}
