/*
 * Runs the post-match result window as a stepped flow counted by _state. When the window finishes
 * showing, the score header is filled and step 1 starts. Steps 1 and 2 slide the pages 960 units
 * left, count up match stats or earnings and mood, then arm the tap prompt; each Tap advances one
 * step. Step 3 runs a reward-video or ad path whose callbacks advance to step 4, which opens the
 * post-match table for official matches or loads the main menu for exhibitions. Earnings are
 * credited only when the page-two animation completes.
 */
using AdvancedInspector;
using Soccer;
using Soccer.utils;
using com.kleberswf.lib.core;
using MovementEffects;
using Soccer.Tournament;
using zentemex.ui.ngui;
using zentemex.ui.ngui.utils;
using zentemex.extensions;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using DG.Tweening;
using com.ootii.Messages;
using DarkTonic.MasterAudio;

public class UIMatchResult : Soccer.ui.generic.UIWindow
{
    [SerializeField, Group("Main")]
    GameObject _container;
    [SerializeField, Group("Main")]
    Transform _pages;
    [SerializeField, Group("Main")]
    UILabel _tapLabel;
    [SerializeField, Group("Main")]
    UIPanel _clippingPanel;
    [SerializeField, Group("Main")]
    SpriteSwitcher _resultSprites;
    [SerializeField, Group("Main")]
    UILabel _labelScore;
    [SerializeField, Group("Main")]
    UISprite _spriteTeamOne;
    [SerializeField, Group("Main")]
    UISprite _spriteTeamTwo;
    [SerializeField, Group("Main")]
    UILabel _labelTeamOne;
    [SerializeField, Group("Main")]
    UILabel _labelTeamTwo;
    [SerializeField, Group("Page One")]
    UILabel _labelGoals;
    [SerializeField, Group("Page One")]
    UILabel _labelChances;
    [SerializeField, Group("Page One")]
    UILabel _labelAssists;
    [SerializeField, Group("Page One")]
    UILabel _labelPasses;
    [SerializeField, Group("Page One")]
    UILabel _labelRating;
    [SerializeField, Group("Page Two")]
    UILabel _labelSalary;
    [SerializeField, Group("Page Two")]
    UILabel _labelGoalBonus;
    [SerializeField, Group("Page Two")]
    UILabel _labelAssistBonus;
    [SerializeField, Group("Page Two")]
    UILabel _labelMvpBonus;
    [SerializeField, Group("Page Two")]
    UILabel _labelTotal;
    [SerializeField, Group("Page Two")]
    UIBar _moodBar;
    [SerializeField, Group("Page Two")]
    SpriteSwitcher _moodFaces;
    [SerializeField, Group("Page Two")]
    UISprite _moodFace;

    /// <summary>
    /// Must be set through matchResultData before the window finishes showing, since
    /// _OnShowComplete reads it then.
    /// </summary>
    MatchResultData _matchResultData;
    /// <summary>
    /// Looping fade on the tap prompt; killed on tap or when tapping is re-armed.
    /// </summary>
    Tweener _tweenerTap;
    /// <summary>
    /// Blocks Tap until the current page's count-up has finished, and is cleared on the first tap
    /// so repeated taps advance only one step.
    /// </summary>
    bool _tapEnabled;
    /// <summary>
    /// Step counter raised once per _InitPage run: 1 and 2 are the stat pages, 3 is the reward or
    /// ad path, 4 is the exit.
    /// </summary>
    int _state;

    public MatchResultData matchResultData
    {
        set { _matchResultData = value; }
    }

    void OnEnable()
    {
        // Ties the result display to the end of the window's show animation; OnDisable removes the
        // handler so a disabled window does not react.
        onShowComplete += _OnShowComplete;
    }

    void OnDisable()
    {
        onShowComplete -= _OnShowComplete;
    }

    void _ShowMatchResult(MatchResultData data)
    {
        _container.SetActive(true);
      
        // The bar starts at the mood before this match's change; page two later tweens it to the
        // updated value.
        _moodBar.fillAmount = (float)GameManager.Instance.player.Mood/Player.MaxMood;
        // The result enum's lowercase name selects the sprite, so the switcher's entries must
        // match the enum names in lower case.
        _resultSprites.Activate(MatchFormula.GetMatchStateResult().ToString().ToLower());
        if (MatchFormula.GetMatchStateResult() == MatchResultState.Win) {
            MatchEventsManager.MatchTextEffect(TextEffectType.Victory, false);
        }
        else if (MatchFormula.GetMatchStateResult() == MatchResultState.Lose) {
            MatchEventsManager.MatchTextEffect(TextEffectType.Defeated, false);
        }
        else if(MatchFormula.GetMatchStateResult() == MatchResultState.Draw) {
            MatchEventsManager.MatchTextEffect(TextEffectType.Draw, false);
        }
        _matchResultData = data;
        FixtureMatch fixture = _matchResultData.matchFixture;
        _labelScore.text = fixture.HomeScore.ToString() + " - " + fixture.AwayScore.ToString();
        _labelTeamOne.text = fixture.HomeTeamName;
        _labelTeamTwo.text = fixture.AwayTeamName;
        
        Team homeTeam= TournamentData.GetTeamData(fixture.HomeTeamName);
        SoccerUiUtils.SetTeamSprite(_spriteTeamOne, homeTeam);  
        
        Team awayTeam= TournamentData.GetTeamData(fixture.AwayTeamName);
        SoccerUiUtils.SetTeamSprite(_spriteTeamTwo, awayTeam);

        // This first run raises _state from 0 to 1 and shows page one.
        Timing.RunCoroutine(_InitPage());
    }

    void _OnValueUpdate(UILabel label, int value)
    {
        label.text = value.ToString();
    }

    void _EnableTapping()
    {
        // Kills any running prompt fade first so re-arming never stacks two looping tweens on the
        // label.
        if (_tweenerTap != null && _tweenerTap.IsPlaying()) _tweenerTap.Kill();
        _tapLabel.gameObject.SetActive(true);
        _tapLabel.alpha = 0f;
        // Fades from 0 to 1 over one second and loops back and forth with no end until killed.
        _tweenerTap = _tapLabel.DOFade(1f, 1f).SetLoops(-1, LoopType.Yoyo).Play();
        _tapEnabled = true;
    }

    void _ShowAds()
    {
        if (Debug.isDebugBuild) 
        {
            Debug.LogWarning("Try to show Video ads");
            Debug.LogWarning("TTController is Init " + TTController.IsInit + " Is Video Ready " + Fentaza.Ads.TTAds.Video.IsVideoReady);
        }
        // All three callbacks run the same next step, so whichever outcome the ad manager reports,
        // the flow moves on to step 4.
        if(TTController.IsInit && Fentaza.Ads.TTAds.Video.IsVideoReady) {

            if (Debug.isDebugBuild) {
                Debug.LogWarning("Show Video Ads");
            }
            AdsManager.instance.ShowVideoAds(
                delegate() {
                    Timing.RunCoroutine(_InitPage());
                },
                delegate() {
                    Timing.RunCoroutine(_InitPage());
                },
                delegate() {
                    Timing.RunCoroutine(_InitPage());
                }
            );
        }
        else
        {
            // With no video ready, the ad manager is reinitialized and the flow moves straight to
            // step 4.
            AdsManager.instance.ReInit();
            Timing.RunCoroutine(_InitPage());
        }
    }

    IEnumerator<float> _InitPage()
    {
        // Raising the step before branching means every re-entry, whether from a tap or a reward
        // or ad callback, lands on the next step.
        _state++;
        // Step 3 ends this run without sliding pages; each branch starts _InitPage again,
        // immediately or from a callback, to reach step 4.
        if (_state == 3)
        {
            //tournament specific
            if (!TournamentController.isExhibitionMatch(TournamentModel.GetCurrentMatch()))
            {
                //Official match
                if (KadosakuManager.Instance.isKSReady)
                {
                    // Official matches show the reward when it is ready and otherwise go straight
                    // on.
                    KadosakuManager.Instance.ShowKadosakuReward(AnalyticsMatchType.officialMatch, delegate() {
                        Timing.RunCoroutine(_InitPage());
                    });
                }
                else {
                    Timing.RunCoroutine(_InitPage());
                }
            }
            else
            { // this is exhibition match
                // Exhibition counter: a reward or ad is considered only once it reaches 2, and it
                // is reset then; starting from 0, the first exhibition skips and the second shows
                // one.
                Soccer.GameValues.currentMatchTimes++;
                if (Soccer.GameValues.currentMatchTimes >= 2 )
                {
                    Soccer.GameValues.currentMatchTimes = 0;
                    // During a tutorial the counter is still reset but nothing is shown.
                    if (!TutorialManager.Instance.IsTutorialExist())    // exhibition match cannot show kadosaku when tutorial
                    {
                        //Exhibition match
                        if (KadosakuManager.Instance.isExhibitionRewardAvailable)
                        {
                            if (KadosakuManager.Instance.isKSReady)
                            {
                                KadosakuManager.Instance.ShowExhibitionKadosakuReward(delegate ()
                                {
                                    Timing.RunCoroutine(_InitPage());
                                });
                            }
                            else
                            {
                                _ShowAds();
                            }
                        }
                        else
                        {
                            _ShowAds();
                        }
                    }
                    else
                        Timing.RunCoroutine(_InitPage());
                }
                else {  // exhibition continue
                    Timing.RunCoroutine(_InitPage());
                }
               
            }
            yield break;
        }

        // Step 4 leaves the result screen: official matches hand off to the post-match table,
        // exhibitions return to the main menu.
        if (_state == 4)
        {
            //tournament specific
            if (!TournamentController.isExhibitionMatch(TournamentModel.GetCurrentMatch()))
            {
                //show post match fixture result
                MessageDispatcher.SendMessage(this, UIMessages.SHOW_POSTMATCH_TABLE, TournamentController.GetLastWeekResult(TournamentModel.CurrentMatch.MatchOwner), 0f);
                _container.SetActive(false);
            }
            else
            {
                //Quick match is repeatable
                SceneController.instance.LoadScene(SceneController.SceneEnums.MainMenu);
            }
            yield break;
        }

        // Pages sit side by side 960 units apart; the slide snaps to whole units, and the
        // coroutine waits its full 0.5 seconds before the count-up starts.
        _pages.DOLocalMoveX(_pages.localPosition.x - 960, 0.5f, true).Play();
        yield return Timing.WaitForSeconds(0.5f);

        Sequence sequence = DOTween.Sequence();
        // Steps 1 and 2 append their own count-up; completion re-arms tapping so the next Tap can
        // advance.
        if (_state == 1) sequence.Append(_InitSequenceOne());
        else if (_state == 2) sequence.Append(_InitSequenceTwo());
        sequence.OnComplete(_EnableTapping);
        sequence.Play();
    }

    /// <summary>
    /// Counts goals, successful chances and assists up from zero starting at 0, 0.2 and 0.4
    /// seconds, each over 0.4 seconds, then the rating from 1.0 seconds; the locals hold the
    /// animated values and the OnUpdate callbacks copy them into labels.
    /// </summary>
    Sequence _InitSequenceOne()
    {
        Sequence sequence = DOTween.Sequence();
        float duration = 0.4f;
        float stepInterval = 0.2f;

        int goal = 0;
        int assist = 0;
        int chance = 0;
        float rating = 0f;

        // Passing result state None makes the rating depend only on chances, assists and goals,
        // not on the match result.
        float targetRating = MatchFormula.GetMatchRating(
            _matchResultData.totalChance,
            _matchResultData.successChance,
            _matchResultData.assist,
            _matchResultData.goal,
            MatchResultState.None
        );
        sequence.Insert(0f, DOTween.To(() => goal, (x) => goal = x, _matchResultData.goal, duration)
            .OnUpdate(() => { _OnValueUpdate(_labelGoals, goal); }));
        sequence.Insert(stepInterval * 1f, DOTween.To(() => chance, (x) => chance = x, _matchResultData.successChance, duration)
            .OnUpdate(() => { _OnValueUpdate(_labelChances, chance); }));
        sequence.Insert(stepInterval * 2f, DOTween.To(() => assist, (x) => assist = x, _matchResultData.assist, duration)
            .OnUpdate(() => { _OnValueUpdate(_labelAssists, assist); }));
        // Rating displays with one decimal place, e.g. 6.84 shows as 6.8.
        sequence.Insert(stepInterval * 5f, DOTween.To(() => rating, (x) => rating = x, targetRating, duration)
            .OnUpdate(() => { _labelRating.text = rating.ToString("n1"); }));
        return sequence;
    }

    /// <summary>
    /// Builds page two: salary, goal, assist and MotM bonuses, the total, and the mood bar. The
    /// mood change and the MotM record are applied while the sequence is built, but money is added
    /// only when it completes.
    /// </summary>
    Sequence _InitSequenceTwo()
    {
        Sequence sequence = DOTween.Sequence();
        float duration = 0.4f;
        float stepInterval = 0.2f;

        int matchMoney = 0;
        int goalMoney = 0;
        int assistMoney = 0;
        int mvpMoney = 0;
        int totalReward = 0;
        Player player = GameManager.Instance.player;
        // League multipliers, indexed by the parsed league enum value minus one: a value of 1
        // picks 1, 2 picks 1.5, and 5 picks 4.
        float[] tournamentRate = new float[] { 1, 1.5f, 2, 3, 4 };
        int tournamentIndex = (int)RenlaBex.StringEnum.Parse(typeof(LeagueName), TournamentData.GetCurrentTeamLeague(player.CurrentTeamName).TournamentName) - 1;
        float tournamentRewardRate = tournamentRate[tournamentIndex];
        ActivityDataManager activity = ActivityDataManager.Instance;
        MatchResultState matchResult = MatchFormula.GetMatchStateResult();
        int mood;
        
        // Mood change comes from the activity entry for the result; any other result changes mood
        // by 0.
        switch (matchResult)
        {
            case MatchResultState.Win:
                mood = activity.GetActivity("MTC_EVN_WIN").mood;
                break;
            case MatchResultState.Draw:
                mood = activity.GetActivity("MTC_EVN_DRAW").mood;
                break;
            case MatchResultState.Lose:
                mood = activity.GetActivity("MTC_EVN_LOSE").mood;
                break;
            default:
                mood = 0;
                break;
        }
        // Shows the mood before this match until the bar tween finishes.
        _moodFace.spriteName = Player.GetMoodFaceByValue(player.Mood);
        
        // Mood changes now, while the sequence is only being built, so targetMood already holds
        // the new value.
        player.UpdateMood(mood);
        float targetMood = (float)player.Mood / Player.MaxMood;
        
        float matchRating = MatchFormula.GetMatchRating(
            _matchResultData.totalChance,
            _matchResultData.successChance,
            _matchResultData.assist,
            _matchResultData.goal,
            MatchResultState.None
        );
        // MotM only awarded if rating is 7.0 or higher
        bool showMotM = matchRating >= 7.0f;
        
        int totalMatchRewardValue = 750;
        int goalRewardValue = 100;
        int assistRewardValue = 50;
        int winRewardValue = 150;
        int drawRewardValue = 50;
        int mvpReward = showMotM ? 200 : 0;
        if (showMotM) player.UpdateRecord(Player.RECORDS_MAN_OF_THE_MATCH, 1); // Increment Num MotM if earned
        
        // A loss or any other result adds no extra salary to the base.
        int specialResultRewardValue = 0;
        switch (matchResult)
        {
            case MatchResultState.Win:
                specialResultRewardValue = winRewardValue;
                break;
            case MatchResultState.Draw:
                specialResultRewardValue = drawRewardValue;
                break;
        }
        
        // Base plus result bonus, scaled by league and then by the player's match-money boost;
        // e.g. a win at rate 1.5 gives (750 + 150) × 1.5 = 1350 before the boost.
        int matchMoneyTarget = Mathf.RoundToInt((totalMatchRewardValue + specialResultRewardValue) * tournamentRewardRate);
        matchMoneyTarget = player.StatsBoosts.GetScaledStatsOf(Stats.StatsType.Money_Match_Bonus, matchMoneyTarget);
        
        // e.g. 2 goals at rate 1.5 give 2 × 100 × 1.5 = 300 before the goal boost.
        int goalMoneyTarget = Mathf.RoundToInt(_matchResultData.goal * goalRewardValue * tournamentRewardRate);
        goalMoneyTarget = player.StatsBoosts.GetScaledStatsOf(Stats.StatsType.Money_Goal_Bonus, goalMoneyTarget);
        
        int assistMoneyTarget = Mathf.RoundToInt(_matchResultData.assist * assistRewardValue * tournamentRewardRate);
        assistMoneyTarget = player.StatsBoosts.GetScaledStatsOf(Stats.StatsType.Money_Assist_Bonus, assistMoneyTarget);
        
        // The MotM bonus is scaled by league rate only, with no stat boost: 200 × rate when
        // earned, otherwise 0.
        int mvpMoneyTarget = Mathf.RoundToInt(mvpReward * tournamentRewardRate);
        
        // Summing the already rounded and boosted parts keeps the animated total equal to the
        // amount credited.
        int targetTotalReward = matchMoneyTarget + goalMoneyTarget + assistMoneyTarget + mvpMoneyTarget;
        
        bool isExhibition = TournamentController.isExhibitionMatch(TournamentModel.GetCurrentMatch());
        // The coin gain is reported, tagged by match kind, while the sequence is built, before the
        // money is actually added.
        AnalyticsSender.Instance.CurrencyUpdateNonIAPEvent(new TransactionNonIAPAnalyticsData(CurrencyType.COIN, TransactionType.GET, isExhibition ? "EXHIBITION" : "OFFICIAL", string.Empty));
        
        PlaySoundResult countingSound0 = null;
        // Each count-up starts a counting sound when it begins and stops it when it ends; every
        // tween captures its own handle so overlapping counts stop the right sound.
        sequence.Insert(stepInterval * 0f, DOTween.To(() => matchMoney, (x) => matchMoney = x, matchMoneyTarget, duration)
            .OnUpdate(() => { _OnValueUpdate(_labelSalary, matchMoney); })
            .OnStart(()=>{ countingSound0 = AudioManager.PlaySound(AudioManager.AudioName.SFX_CountingPoint); })
            .OnComplete(()=>{ AudioManager.StopSound(countingSound0); }));
        PlaySoundResult countingSound1 = null;
        sequence.Insert(stepInterval * 1f, DOTween.To(() => goalMoney, (x) => goalMoney = x, goalMoneyTarget, duration)
            .OnUpdate(() => { _OnValueUpdate(_labelGoalBonus, goalMoney); })
            .OnStart(()=>{ countingSound1 = AudioManager.PlaySound(AudioManager.AudioName.SFX_CountingPoint); })
            .OnComplete(()=>{ AudioManager.StopSound(countingSound1); }));
        PlaySoundResult countingSound2 = null;
        sequence.Insert(stepInterval * 2f, DOTween.To(() => assistMoney, (x) => assistMoney = x, assistMoneyTarget, duration)
            .OnUpdate(() => { _OnValueUpdate(_labelAssistBonus, assistMoney); })
            .OnStart(()=>{ countingSound2 = AudioManager.PlaySound(AudioManager.AudioName.SFX_CountingPoint); })
            .OnComplete(()=>{ AudioManager.StopSound(countingSound2); }));
        PlaySoundResult countingSound3 = null;
        sequence.Insert(stepInterval * 3f, DOTween.To(() => mvpMoney, (x) => mvpMoney = x, mvpMoneyTarget, duration)
            .OnUpdate(() => { _OnValueUpdate(_labelMvpBonus, mvpMoney); })
            .OnStart(()=>{ countingSound3 = AudioManager.PlaySound(AudioManager.AudioName.SFX_CountingPoint); })
            .OnComplete(()=>{ AudioManager.StopSound(countingSound3); }));
        PlaySoundResult countingSound4 = null;
        // The total starts at 1.0 seconds, after the four items (0 to 0.6 seconds) are under way;
        // the mood bar follows at 1.4 seconds.
        sequence.Insert(stepInterval * 5f, DOTween.To(() => totalReward, (x) => totalReward = x, targetTotalReward, duration)
            .OnUpdate(() => { _OnValueUpdate(_labelTotal, totalReward); })
            .OnStart(()=>{ countingSound4 = AudioManager.PlaySound(AudioManager.AudioName.SFX_CountingPoint); })
            .OnComplete(()=>{ AudioManager.StopSound(countingSound4); }));
        // Once the bar arrives, the face is picked from the bar value converted back to mood
        // points and rounded up.
        sequence.Insert(stepInterval * 7f, DOTween.To(() => _moodBar.fillAmount, (x) => _moodBar.fillAmount = x, targetMood, duration)
            .OnComplete(() => { _moodFace.spriteName = Player.GetMoodFaceByValue(Mathf.CeilToInt(_moodBar.fillAmount * Player.MaxMood)); }));
        
        sequence.OnComplete(() => {
            // Money is credited once, only when the whole page-two sequence completes.
            player.UpdateMoney(targetTotalReward);
        });
        return sequence;
    }

    public void Tap()
    {
        // Ignored until the current page's sequence has finished.
        if (!_tapEnabled) return;
        _tapEnabled = false;
        if (_tweenerTap != null && _tweenerTap.IsPlaying())
        {
            _tweenerTap.Kill();
            _tapLabel.alpha = 0f;
            _tapLabel.gameObject.SetActive(false);
        }
        // Advances the flow to the next step.
        Timing.RunCoroutine(_InitPage());
    }

    void _OnShowComplete(Soccer.ui.generic.UIWindow window)
    {
        // Uses the data assigned through matchResultData before the window was shown.
        _ShowMatchResult(_matchResultData);
    }
}
