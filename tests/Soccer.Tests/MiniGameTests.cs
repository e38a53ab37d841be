/*
 * Drives each match mini-game through the scene built by Host.Scenes.MiniGames and checks how it
 * ends. Finished rounds are gathered from two static events: GameEventsManager reports the player
 * state and success of each round started either by an adapter's PlayState or by
 * MatchEventsManager.MatchMiniGameStart, and MatchEventsManager reports only the win flag of
 * rounds started through MatchMiniGameStart. Input is either a real screen tap run through the
 * game loop, or a direct OnMouseDown on a named tap object. The random seed is fixed in the
 * constructor so every run plays the same rounds.
 */
using System.Collections.Generic;
using System.Linq;
using Soccer;
using SSBall;
using UnityEngine;
using Xunit;

namespace Soccer.Tests
{
    public class MiniGameTests : GameTest
    {
        /// <summary>
        /// Adapters for each mini-game, taken from the scene that the constructor builds.
        /// </summary>
        private readonly MatchEventView view;
        /// <summary>
        /// State and success of each round reported by GameEventsManager, in the order they ended.
        /// </summary>
        private readonly List<(PlayerStateControl state, bool success)> finished = new List<(PlayerStateControl, bool)>();
        /// <summary>
        /// Win flags reported by MatchEventsManager, which rounds started through PlayState do not
        /// add to.
        /// </summary>
        private readonly List<bool> matchResults = new List<bool>();

        public MiniGameTests()
        {
            // Fixed seed, so any random choice a mini-game makes is the same in every run.
            Random.InitState(5);
            GameObject root = new GameObject("Match");
            // The root is built while inactive and switched on afterwards, so its components'
            // Awake and OnEnable run only once the whole scene is in place; one frame then lets
            // their Start run.
            root.SetActive(false);
            view = Host.Scenes.MiniGames(root);
            root.SetActive(true);
            GameLoop.Frame();
            GameEventsManager.OnMatchEventFinishEvent += OnFinish;
            MatchEventsManager.OnMatchMiniGameFinish += matchResults.Add;
        }

        public override void Dispose()
        {
            // Both events are static and outlive this instance, so without these lines the
            // handlers of earlier tests would keep adding to lists nobody reads.
            GameEventsManager.OnMatchEventFinishEvent -= OnFinish;
            MatchEventsManager.OnMatchMiniGameFinish -= matchResults.Add;
            base.Dispose();
        }

        private void OnFinish(PlayerStateControl state, bool success, ControlResult data) { finished.Add((state, success)); }

        /// <summary>
        /// Taps the screen centre, holds for hold seconds, then runs the loop for the hold plus two
        /// frames so the press and the release are both handled before the caller asserts.
        /// </summary>
        private static void Touch(float hold = 0f)
        {
            Input.Tap(360, 640, hold);
            GameLoop.Run(hold + GameLoop.FrameTime * 2);
        }

        /// <summary>
        /// Throws if no active object has that name, so it also works as an assertion that the
        /// object is shown.
        /// </summary>
        private static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

        [Fact]
        public void TapOnTheSliderAreaWins()
        {
            // Two steps and two chances: one tap clears the first step without ending the round,
            // and the second tap wins it.
            List<StateTap.PlayData> steps = new List<StateTap.PlayData> { new StateTap.PlayData(0.5f, 0.3f, 0.4f), new StateTap.PlayData(0.5f, 1f, 0f) };
            view.stateTapAdapter.PlayState(new StateTap.Data(2, 10f, steps));
            Assert.Equal("2", Find<StateTapIndicator>("indicator").availableChanceLabel.text);

            Touch();
            Assert.Empty(finished);
            Touch();
            Assert.Equal(new[] { (PlayerStateControl.STRENGTH, true) }, finished);
            // A won round removes the StateTap object.
            Assert.False(GameObject.Find("StateTap"));
        }

        [Fact]
        public void RapidTapsFillTheMeterToWin()
        {
            MatchEventsManager.MatchMiniGameStart(PlayerMatchState.Dribble, new StateRapidTap.Data(0.2f, 2f, 0.05f, 10f, 10f));
            UISprite bar = GameObject.Find("progressBar").GetComponentInChildren<UISprite>();

            // The first touch only starts the clock; then each press and each release of a fast
            // touch adds to the meter.
            for (int i = 0; i < 3; i++) Touch();
            // Three touches leave the meter past half but not full, and the fourth fills it.
            Assert.True(bar.fillAmount > 0.5f && bar.fillAmount < 1f);
            Assert.Empty(matchResults);
            Touch();
            Assert.Equal(new[] { true }, matchResults);
            Assert.Equal(PlayerStateControl.STRENGTH, finished.Single().state);
        }

        /// <summary>
        /// Returns the four numbered buttons sorted by ID, which the tests tap in that order.
        /// </summary>
        private SequenceTapCommunicator[] SequenceButtons()
        {
            return Enumerable.Range(0, 4).Select(i => Find<SequenceTapCommunicator>("Button" + i)).OrderBy(b => b.ID).ToArray();
        }

        [Fact]
        public void SequenceTapsInNumberOrderWin()
        {
            MatchEventsManager.MatchMiniGameStart(PlayerMatchState.Pass, new StateSequenceTap.Data(1, 10f, 0));
            SequenceTapCommunicator[] buttons = SequenceButtons();
            Assert.Equal(new[] { "1", "2", "3", "4" }, buttons.Select(b => b.GetLabel.text));
            // No Button4, so the round shows exactly the four numbers 1 to 4.
            Assert.Null(GameObject.Find("Button4"));

            foreach (SequenceTapCommunicator button in buttons) button.GetTapComponent.OnMouseDown();

            Assert.Equal(new[] { true }, matchResults);
            Assert.Equal(PlayerStateControl.SPEED, finished.Single().state);
        }

        [Fact]
        public void TappingAShrinkingTargetAtItsMarkWins()
        {
            List<StateShrinkingTap.PlayData> targets = new List<StateShrinkingTap.PlayData> { new StateShrinkingTap.PlayData(1f, Vector3.one, Vector3.zero, Vector3.zero, 0f) };
            MatchEventsManager.MatchMiniGameStart(PlayerMatchState.Shoot, new StateShrinkingTap.Data(1, 5f, targets));
            Assert.Null(GameObject.Find("Target1"));

            // The tap waits half a second into the target's one-second life; at 0.1 s the same tap
            // fails, as the last test shows.
            GameLoop.Run(0.5f);
            Find<TapComponent>("Target0Tap").OnMouseDown();

            Assert.Equal(new[] { true }, matchResults);
            Assert.Equal(PlayerStateControl.SKILL, finished.Single().state);
        }

        [Fact]
        public void TappingTheSizingRingInItsAreaWins()
        {
            // Tapped at once, before the ring leaves its area.
            view.stateSizingTapAdapter.PlayState(new StateSizingTap.Data(1, 10f, new List<StateSizingTap.PlayData> { new StateSizingTap.PlayData(0.5f, 0.5f) }));
            Touch();
            Assert.Equal(new[] { (PlayerStateControl.SKILL, true) }, finished);
        }

        [Fact]
        public void ReleasingTheHeldBarInItsAreaWins()
        {
            view.stateHoldAndReleaseAdapter.PlayState(new StateHoldAndRelease.Data(3, 1f, 0.2f, 0.5f));
            // Held for 0.55 s, then released inside the area.
            Touch(0.55f);
            Assert.Equal(new[] { (PlayerStateControl.SPEED, true) }, finished);
        }

        [Fact]
        public void EachMissCostsAChanceUntilTheyRunOut()
        {
            view.stateHoldAndReleaseAdapter.PlayState(new StateHoldAndRelease.Data(2, 1f, 0.2f, 0.5f));
            StateHoldAndReleaseIndicator indicator = Find<StateHoldAndReleaseIndicator>("indicator");
            // A 0.1 s hold misses: one of the two chances is used, the label drops from 2 to 1 and
            // the round goes on.
            Touch(0.1f);
            Assert.Equal("1", indicator.availableChanceLabel.text);
            Assert.Empty(finished);
            // A 0.9 s hold misses as well, and with no chance left the round ends failed.
            Touch(0.9f);
            Assert.Equal(new[] { (PlayerStateControl.SPEED, false) }, finished);

            // A sizing ring that shrinks to nothing is a miss as well.
            finished.Clear();
            view.stateSizingTapAdapter.PlayState(new StateSizingTap.Data(1, 10f, new List<StateSizingTap.PlayData> { new StateSizingTap.PlayData(1f, 0.5f) }));
            // Run past the ring's one-second life with no tap.
            GameLoop.Run(1.1f);
            Assert.Equal(new[] { (PlayerStateControl.SKILL, false) }, finished);
        }

        [Fact]
        public void RunningOutOfTimeFails()
        {
            MatchEventsManager.MatchMiniGameStart(PlayerMatchState.Mark, new StateRapidTap.Data(0.2f, 2f, 0.05f, 10f, 3f));
            GameLoop.Run(2.9f);
            Assert.Empty(matchResults);
            // With 0.1 s of the 3 s left the label still reads 1, not 0.
            Assert.Equal("1", Find<StateRapidTapIndicator>("indicator").remainingTimeLabel.text);
            GameLoop.Run(0.2f);
            Assert.Equal(new[] { false }, matchResults);

            // One default step and one second: left untouched, the round ends failed once the time
            // is up.
            view.stateTapAdapter.PlayState(new StateTap.Data(3, 1f, new List<StateTap.PlayData> { new StateTap.PlayData() }));
            GameLoop.Run(1.1f);
            Assert.Equal((PlayerStateControl.STRENGTH, false), finished.Last());
        }

        [Fact]
        public void ARoundThatFailedReportsItOnceToAStateListener()
        {
            List<ControlResult.ControlResultType> results = new List<ControlResult.ControlResultType>();
            // Listens on the component and calls its OnEnter directly, so the adapter's finish
            // handling is not part of what these results show.
            StateSizingTap sizing = view.stateSizingTapAdapter.GetComponentInChildren<StateSizingTap>(true);
            sizing.onStateResponseHandler += (state, result) => results.Add(result.Result);
            List<StateSizingTap.PlayData> ring = new List<StateSizingTap.PlayData> { new StateSizingTap.PlayData(0.5f, 0.5f) };

            // Out of chances: a later tap, even in the area, is not heard.
            sizing.OnEnter(new StateSizingTap.Data(1, 10f, ring));
            // After 1.2 s the ring has shrunk out of its area, and the single chance is used up.
            GameLoop.Run(1.2f);
            Touch();
            Touch();
            // WRONG for the miss and one FAILED for the round; neither of the two later taps adds
            // anything.
            Assert.Equal(new[] { ControlResult.ControlResultType.WRONG, ControlResult.ControlResultType.FAILED }, results);

            // Out of time.
            results.Clear();
            // Half a second to play, run for a full second with no tap.
            sizing.OnEnter(new StateSizingTap.Data(1, 0.5f, ring));
            GameLoop.Run(1f);
            Assert.Equal(new[] { ControlResult.ControlResultType.FAILED }, results);

            // Out of time after the second target was hit: the first stops shrinking too.
            results.Clear();
            StateShrinkingTap shrinking = view.stateShrinkingTapAdapter.GetComponentInChildren<StateShrinkingTap>(true);
            shrinking.onStateResponseHandler += (state, result) => results.Add(result.Result);
            StateShrinkingTap.PlayData target = new StateShrinkingTap.PlayData(1f, Vector3.one, Vector3.zero, Vector3.zero, 0f);
            // Two targets with 0.8 s in all: hitting the second at 0.5 s gives NEXT_STEP, and the
            // time then runs out with the first one still live.
            shrinking.OnEnter(new StateShrinkingTap.Data(1, 0.8f, new List<StateShrinkingTap.PlayData> { target, target }));
            GameLoop.Run(0.5f);
            Find<TapComponent>("Target1Tap").OnMouseDown();
            GameLoop.Run(1f);
            // A single FAILED, although the first target stays unhit.
            Assert.Equal(new[] { ControlResult.ControlResultType.NEXT_STEP, ControlResult.ControlResultType.FAILED }, results);
        }

        [Fact]
        public void AMessageReachesEveryHandlerWhenOneLeavesOnIt()
        {
            List<string> heard = new List<string>();
            // once takes itself off the list while a message is being handled; always stays on.
            Messanger.MessageHandler once = null, always = m => { heard.Add("always"); return true; };
            once = m => { heard.Add("once"); return Messanger.Instance.UnSubscribe<StateRapidTap.Data>(once); };
            Messanger.Instance.Subscribe<StateRapidTap.Data>(once);
            Messanger.Instance.Subscribe<StateRapidTap.Data>(always);

            Messanger.Instance.Notify(new StateRapidTap.Data());
            // The first notify reaches both handlers, even though once unsubscribes partway
            // through; the second reaches always alone.
            Messanger.Instance.Notify(new StateRapidTap.Data());
            // Messanger is a shared instance, so always is taken off here to keep it out of later
            // tests.
            Messanger.Instance.UnSubscribe<StateRapidTap.Data>(always);
            Assert.Equal(new[] { "once", "always", "always" }, heard);
        }

        [Fact]
        public void WrongSequenceOrderAndEarlyShrinkingTapsFail()
        {
            MatchEventsManager.MatchMiniGameStart(PlayerMatchState.Head, new StateSequenceTap.Data(1, 10f, 0));
            SequenceTapCommunicator[] buttons = SequenceButtons();
            // Tapping 1 and then 3 skips 2, which ends the round failed at once.
            buttons[0].GetTapComponent.OnMouseDown();
            buttons[2].GetTapComponent.OnMouseDown();
            Assert.Equal(new[] { false }, matchResults);

            List<StateShrinkingTap.PlayData> targets = new List<StateShrinkingTap.PlayData> { new StateShrinkingTap.PlayData(1f, Vector3.one, Vector3.zero, Vector3.zero, 0f) };
            MatchEventsManager.MatchMiniGameStart(PlayerMatchState.Tackle, new StateShrinkingTap.Data(1, 5f, targets));
            GameLoop.Run(0.1f);
            // Tapped only 0.1 s into the target's life, too early, so the second round also fails.
            Find<TapComponent>("Target0Tap").OnMouseDown();
            Assert.Equal(new[] { false, false }, matchResults);
        }
    }
}
