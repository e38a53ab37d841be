/*
 * Tournament formats: round robin or knockout.
 */
namespace Soccer.Tournament
{
    public enum TournamentType
    {
        RoundRobin,
        Knockout,
    }
}
