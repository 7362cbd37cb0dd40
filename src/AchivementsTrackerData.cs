/*
 * Keeps in-memory tallies of games played, deaths by cause and points scored per mode as component
 * fields. Each method adds one to a single field, and ResetAll sets them all back to zero. Nothing
 * here saves the counts or unlocks anything, so the values last only as long as this component
 * instance.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AchivementsTrackerData", menuName = "PoolParty/Game/AchivementsTrackerData")]
public class AchivementsTrackerData : MonoBehaviour
{
    public int gamePlayed = 0;
    public int playerKilledInTrap = 0;
    public int playerKilledBySpikeBall = 0;
    public int playerKilledByGhost = 0;
    public int playerKilledInHole = 0;
    public int playerKilledInSumo = 0;
    public int footballScoredPoint = 0;
    public int tennisScoredPoint = 0;
    public int idolScoredPoint = 0;
    public int billardScoredPoint = 0;

    public void IncrementGamePlayed()
    {
        gamePlayed += 1;
    }

    public void IncrementPlayerKilledByGhost()
    {
        playerKilledByGhost += 1;
    }

    public void IncrementPlayerKilledInTrap()
    {
        playerKilledInTrap += 1;
    }

    public void IncrementPlayerKilledbySpikeBall()
    {
        playerKilledBySpikeBall += 1;
    }

    public void IncrementPlayerKilledInHole()
    {
        playerKilledInHole += 1;
    }

    public void IncrementPlayerKilledInSumo()
    {
        playerKilledInSumo += 1;
    }

    public void IncrementFootballScoredPoint()
    {
        footballScoredPoint += 1;
    }

    public void IncrementTennisScoredPoint()
    {
        tennisScoredPoint += 1;
    }

    public void IncrementIdolScoredPoint()
    {
        idolScoredPoint += 1;
    }

    public void IncrementBillardScoredPoint()
    {
        billardScoredPoint += 1;
    }

    /// <summary>
    /// A new counter field needs its own line here to be cleared along with the rest.
    /// </summary>
    public void ResetAll()
    {
        gamePlayed = 0;
        playerKilledInTrap = 0;
        playerKilledBySpikeBall = 0;
        playerKilledByGhost = 0;
        playerKilledInHole = 0;
        playerKilledInSumo = 0;
        footballScoredPoint = 0;
        tennisScoredPoint = 0;
        idolScoredPoint = 0;
        billardScoredPoint = 0;
    }

}
