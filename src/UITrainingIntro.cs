/*
 * Opens the quick-time-event intro for a training mini-game. ShowIntro maps the player's match
 * state to a control type and a text effect, plays that effect, and sets the instruction text in
 * Indonesian or the default language before showing the window. StartMiniGame hides the window,
 * ends the intro cutscene and hides the same text effect, so ShowIntro must run first.
 */
using Soccer;
using Soccer.Localization;
using Soccer.ui.generic;
using SSBall;
using TMPro;
using UnityEngine;

public class UITrainingIntro : UIWindow {
    [SerializeField]
    private UILabel QTEText;
    /// <summary>
    /// Kept between calls so StartMiniGame hides the same effect that ShowIntro started.
    /// </summary>
    TextEffectType textEffectType;
    
    public void ShowIntro(PlayerMatchState playerMatchState) {
        // A state not listed below keeps STRENGTH and leaves textEffectType as set by any earlier
        // call.
        PlayerStateControl controlState = PlayerStateControl.STRENGTH;
        if (playerMatchState == PlayerMatchState.Mark) {
            controlState = PlayerStateControl.STRENGTH;
            textEffectType = TextEffectType.QTE_Defend;
        }
        else if (playerMatchState == PlayerMatchState.Dribble) {
            controlState = PlayerStateControl.STRENGTH;
            textEffectType = TextEffectType.QTE_Dribble;
        }
        else if (playerMatchState == PlayerMatchState.Pass) {
            controlState = PlayerStateControl.SPEED;
            textEffectType = TextEffectType.QTE_Passing;
        }
        else if (playerMatchState == PlayerMatchState.Head) {
            controlState = PlayerStateControl.SPEED;
            textEffectType = TextEffectType.QTE_Heading;
        }
        else if (playerMatchState == PlayerMatchState.Tackle) {
            controlState = PlayerStateControl.SKILL;
            textEffectType = TextEffectType.QTE_Tackle;
        }
        else if (playerMatchState == PlayerMatchState.Shoot) {
            controlState = PlayerStateControl.SKILL;
            textEffectType = TextEffectType.QTE_Shoot;
        }
        MatchEventsManager.MatchTextEffect(textEffectType, false);
        // The control type's integer value indexes the text tables; Indonesian is used only when
        // the localization controller exists and reports that language.
        if (SoccerLocalizationController.instance != null && SoccerLocalizationController.GetCurrentLanguageEnum().Equals(SoccerLocalizationController.Language.Indonesian)) {
            QTEText.text = MinigameData.QTEIndonText[(int)controlState];
        }
        else {
            QTEText.text = MinigameData.QTEText[(int)controlState];
        }
        Show();
    }

    public void StartMiniGame() {
        Hide();
        MatchEventsManager.CutsceneIntroEnd();
        MatchEventsManager.HideTextEffect(textEffectType);
    }
}
