/*
 * Gives each team member a random look and a staggered trophy animation whenever
 * TournamentController reports Winning status. FaceMaterial and TeamAnimator are indexed alongside
 * PlayerHairView, so each needs at least as many entries.
 */
using UnityEngine;

public class TeamModelView : MonoBehaviour {

    public PlayerHairView[] PlayerHairView;
    public Material[] FaceMaterial;
    public Animator[] TeamAnimator;

    void OnEnable()
    {
        TournamentController.OnTeamProgressionEvent += _OnTeamProgression;
    }

    void OnDisable()
    {
        TournamentController.OnTeamProgressionEvent -= _OnTeamProgression;
    }

    /// <summary>
    /// The team celebrates when it wins its tournament.
    /// </summary>
    void _OnTeamProgression(TournamentParticipantStatus status, Soccer.Tournament.Tournament tournament)
    {
        if (status == TournamentParticipantStatus.Winning)
        {
            Initialize();
        }
    }

    public void Initialize()
    {
        for (int i = 0; i < this.PlayerHairView.Length; i++)
        {
            this.PlayerHairView[i].RandomizeHair();

            // Two of the three outcomes from 0 to 2 pick head_00; otherwise one of head_01 to
            // head_05 is used.
            if (Random.Range(0, 3) < 2)
            {
                FaceMaterial[i].mainTexture = Resources.Load<Texture>("Texture/facial_hair/" + "head_00");    
            }
            else
            {
                FaceMaterial[i].mainTexture = Resources.Load<Texture>("Texture/facial_hair/" + "head_0" + Random.Range(1, 6));
            }

            // Picks one of TrophyWinBack1 to TrophyWinBack3 and starts it at normalized time 0.25
            // × i, so member 2 begins halfway through.
            TeamAnimator[i].Play("TrophyWinBack" + Random.Range(1, 4), 0, 0.25f * i);

        }
    }


}
