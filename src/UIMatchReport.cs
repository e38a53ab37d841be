/*
 * Shows one match-report entry. SetReport fills the time and detail labels, then colors the timer
 * and detail backgrounds by report type and by which team the event belongs to. Goal reports also
 * show the ball icon and, when flagged as first, play the goal tween. The entry starts invisible,
 * and its visibility is driven through the alpha property on the cached widget.
 */
using AdvancedInspector;
using Soccer;
using Soccer.utils;
using TMPro;
using UnityEngine;

/// <summary>
/// Control each report panel and display based on parameter
/// </summary>
public class UIMatchReport : MonoBehaviour 
{
    public UILabel labelDetails;
    public UILabel labelTime;
    public UISprite backgroundTimer;
    public UISprite backgroundDetails;
    public GameObject yellowFrame;
	
	/// <summary>
	/// Fetched lazily by the widget property; read it through that property, not this field, so it
	/// is never null.
	/// </summary>
	UIWidget _widget;
    MatchReportView.ReportType _reportType;
    bool _isPlayerTeamBall;

    [Group("Color Left")]
    [SerializeField]
    Color _colorOwnTeam;
    [SerializeField, Group("Color Left")]
    Color _colorOpponentTeam;
    [SerializeField, Group("Color Left")]
    Color _colorMatchTime;
    [SerializeField, Group("Color Left")]
    Color _colorMiniGame;
    [SerializeField, Group("Color Right")]
    Color _colorDetailsNormal;
    [SerializeField, Group("Color Right")]
    Color _colorDetailsGoal;
    [SerializeField]
    GameObject _ballIcon;
    [SerializeField]
    UIPlayTween _goalTween;
    Vector3 _ballIconStartPos;

    public MatchReportView.ReportType reportType
    {
        get { return _reportType; }
    }

    public bool isPlayerTeamBall
    {
        get { return _isPlayerTeamBall; }
    }

	public UIWidget widget
	{
		// The ?? assignment calls GetComponent once and reuses the cached widget on every later
		// call.
		get {return _widget ?? (_widget = GetComponent<UIWidget>());}
	}
	
	public float alpha
	{
		get { return widget.alpha; }
		set { widget.alpha = value; }
	}

    void Awake()
    {
        // Falls back to the first UIPlayTween among the children when none is assigned in the
        // inspector, so Start and SetReport always have a tween to use.
        if (_goalTween == null)
        {
            _goalTween = GetComponentInChildren<UIPlayTween>();
        }
    }

    void Start ()
    {
        widget.alpha = 0f;
        // Makes each replay of the goal tween restart from its starting values instead of
        // continuing from where it stopped.
        _goalTween.resetOnPlay = true;
    }

	/// <summary>
	/// Set content of this notification
	/// </summary>
	/// <param name="time">match time</param>
	/// <param name="details">event details</param>
	/// <param name="reportType">kind of report, decides the colors and the ball icon</param>
	/// <param name="isPlayerTeamBall">whether the event belongs to the player's team</param>
	/// <param name="isFirst">whether a goal report should play its tween</param>
    public void SetReport(string time, string details, MatchReportView.ReportType reportType, bool isPlayerTeamBall, bool isFirst)
    {
        labelTime.text = time;
        labelDetails.text = details;
        _reportType = reportType;
        _isPlayerTeamBall = isPlayerTeamBall;

        // Normal and Goal take the own or opponent team color; MatchTime and MiniGame use fixed
        // colors; any other type leaves the timer background color as it was.
        switch (reportType)
        {
            case MatchReportView.ReportType.Normal:
            case MatchReportView.ReportType.Goal:
                backgroundTimer.color = isPlayerTeamBall ? _colorOwnTeam : _colorOpponentTeam;
                break;

            case MatchReportView.ReportType.MatchTime:
                backgroundTimer.color = _colorMatchTime;
                break;

            case MatchReportView.ReportType.MiniGame:
                backgroundTimer.color = _colorMiniGame;
                break;
        }

        backgroundDetails.color = (reportType == MatchReportView.ReportType.Goal) 
            ? _colorDetailsGoal
            : _colorDetailsNormal;

        NGUITools.SetActive(_ballIcon, reportType == MatchReportView.ReportType.Goal);

        // Only a goal flagged as first animates; later goal reports still show the ball icon but
        // without the tween.
        if (isFirst && reportType == MatchReportView.ReportType.Goal)
            _goalTween.Play(false);
    }
}
