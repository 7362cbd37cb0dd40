/*
 * Tracks achievement progress in PlayerPrefs counters and unlocks achievements through the Steam
 * integration singleton when a counter reaches a target. Tiered achievements sit in arrays that
 * share one counter key, which the wrapper methods pass in. Single achievements read and write the
 * key stored in their own asset. Each Increment wrapper runs one cycle of read, add one, compare
 * and write, and the tournament method picks its asset by game mode. A context-menu action sets
 * the stored counters back to zero.
 */
using UnityEngine;


public class AchivementsManager : SingletonMB<AchivementsManager>
{
    public AchivementsData[] gamePlayed;
    public AchivementsData[] playerKilledInTrap;
    public AchivementsData[] playerKilledBySpikeBall;
    public AchivementsData[] playerKilledByGhost;
    public AchivementsData[] playerKilledInHole;
    public AchivementsData[] playerKilledInSumo;
    public AchivementsData[] footballScoredPoint;
    public AchivementsData[] tennisScoredPoint;
    public AchivementsData[] idolScoredPoint;
    public AchivementsData[] billardScoredPoint;
    public AchivementsData tuto;
    public AchivementsData tieBreaker;
    public AchivementsData foot71;
    public AchivementsData tennis01;
    public AchivementsData tournamentParty;
    public AchivementsData tournamentFfa;
    public AchivementsData tournamentPool;
    public AchivementsData tournamentFoot;
    public AchivementsData tournamentTennis;
    public AchivementsData tournamentJinx;
    public AchivementsData tournamentIdol;
    public AchivementsData tournamentSumo;

    /// <summary>
    /// When no Steam integration instance exists this does nothing, but the callers still save the
    /// new counter afterwards.
    /// </summary>
    public void CompleteAchivement(AchivementsData data)
    {
        SteamIntegration steamIntegration = SteamIntegration.Instance;
        if (steamIntegration != null)
        {
            steamIntegration.UnlockAchivement(data.IdName);
        }
    }

    /// <summary>
    /// Used by tiered achievements that share one counter. The key comes from the caller, not from
    /// the assets, and a missing key reads as 0. Each tier unlocks only on the call where the new
    /// count equals its amount exactly. For example, with tiers of 1, 10 and 50 and a stored 9, the
    /// count becomes 10 and only the middle tier unlocks.
    /// </summary>
    public void IncrementAchivement(AchivementsData[] datas, string key)
    {
        int actualCounter = PlayerPrefs.GetInt(key);
        actualCounter += 1;
        for (int i = 0; i < datas.Length; i++)
        {
            if (datas[i].amount == actualCounter)
            {
                CompleteAchivement(datas[i]);
            }
        }
        // Saved after the checks so they compare against the new value; the write happens whether
        // or not anything unlocked.
        PlayerPrefs.SetInt(key, actualCounter);
    }

    /// <summary>
    /// Used by single achievements. The counter key is the asset's own playerPrefName, and the
    /// achievement unlocks only when the count equals amount; with an amount of 1 it unlocks on the
    /// first call.
    /// </summary>
    public void IncrementAchivement(AchivementsData data)
    {
        int actualCounter = PlayerPrefs.GetInt(data.playerPrefName);
        actualCounter += 1;

        if (data.amount == actualCounter)
        {
            CompleteAchivement(data);
        }
        PlayerPrefs.SetInt(data.playerPrefName, actualCounter);
        Debug.Log("Achivement updated " + data.playerPrefName + "  :  " + actualCounter);
    }

    public void IncrementGamePlayed()
    {
        IncrementAchivement(gamePlayed, "GamePlayed");
    }

    public void IncrementPlayerKilledByGhost()
    {
        IncrementAchivement(playerKilledByGhost, "KilledByGhost");
    }

    public void IncrementPlayerKilledInTrap()
    {
        IncrementAchivement(playerKilledInTrap, "KilledInTrap");
    }

    public void IncrementPlayerKilledBySpikeBall()
    {
        IncrementAchivement(playerKilledBySpikeBall, "KilledBySpikeBall");
    }

    public void IncrementPlayerKilledInHole()
    {
        IncrementAchivement(playerKilledInHole, "KilledInHole");
    }

    public void IncrementPlayerKilledInSumo()
    {
        IncrementAchivement(playerKilledInSumo, "KilledInSumo");
    }

    public void IncrementFootballScoredPoint()
    {
        IncrementAchivement(footballScoredPoint, "FootballPoint");
    }

    public void IncrementTennisScoredPoint()
    {
        IncrementAchivement(tennisScoredPoint, "TennisPoint");
    }

    public void IncrementIdolScoredPoint()
    {
        IncrementAchivement(idolScoredPoint, "IdolPoint");
    }

    public void IncrementPoolScoredPoint()
    {
        IncrementAchivement(billardScoredPoint, "PoolPoint");
    }

    public void IncrementTuto()
    {
        IncrementAchivement(tuto);
    }

    public void IncrementFoot71()
    {
        IncrementAchivement(foot71);
    }

    public void IncrementTennis01()
    {
        IncrementAchivement(tennis01);
    }

    /// <summary>
    /// A mode with no case here falls to default and changes no counter.
    /// </summary>
    public void IncrementTournamentWon(MultiplayerGameMode mode)
    {
        switch (mode)
        {
            case MultiplayerGameMode.FFA:
                IncrementAchivement(tournamentFfa);
                break;
            case MultiplayerGameMode.Pool:
                IncrementAchivement(tournamentPool);
                break;
            case MultiplayerGameMode.Foot:
                IncrementAchivement(tournamentFoot);
                break;
            case MultiplayerGameMode.Tennis:
                IncrementAchivement(tournamentTennis);
                break;
            case MultiplayerGameMode.Jinx:
                IncrementAchivement(tournamentJinx);
                break;
            case MultiplayerGameMode.Idol:
                IncrementAchivement(tournamentIdol);
                break;
            case MultiplayerGameMode.Sumo:
                IncrementAchivement(tournamentSumo);
                break;
            case MultiplayerGameMode.Party:
                IncrementAchivement(tournamentParty);
                break;
            default:
                break;
        }

    }

    public void IncrementTieBreaker()
    {
        IncrementAchivement(tieBreaker);
    }

    /// <summary>
    /// Zeroes each counter key named by the assets. For the arrays only the first element's
    /// playerPrefName is reset, so every array must hold at least one element or the indexing
    /// throws.
    /// </summary>
    [ContextMenu("RESET achivement")]
    public void Reset()
    {
        PlayerPrefs.SetInt(gamePlayed[0].playerPrefName, 0);
        PlayerPrefs.SetInt(playerKilledInTrap[0].playerPrefName, 0);
        PlayerPrefs.SetInt(playerKilledBySpikeBall[0].playerPrefName, 0);
        PlayerPrefs.SetInt(playerKilledByGhost[0].playerPrefName, 0);
        PlayerPrefs.SetInt(playerKilledInHole[0].playerPrefName, 0);
        PlayerPrefs.SetInt(playerKilledInSumo[0].playerPrefName, 0);
        PlayerPrefs.SetInt(footballScoredPoint[0].playerPrefName, 0);
        PlayerPrefs.SetInt(tennisScoredPoint[0].playerPrefName, 0);
        PlayerPrefs.SetInt(idolScoredPoint[0].playerPrefName, 0);
        PlayerPrefs.SetInt(billardScoredPoint[0].playerPrefName, 0);
        PlayerPrefs.SetInt(tuto.playerPrefName, 0);
        PlayerPrefs.SetInt(tieBreaker.playerPrefName, 0);
        PlayerPrefs.SetInt(foot71.playerPrefName, 0);
        PlayerPrefs.SetInt(tennis01.playerPrefName, 0);
        PlayerPrefs.SetInt(tournamentFfa.playerPrefName, 0);
        PlayerPrefs.SetInt(tournamentPool.playerPrefName, 0);
        PlayerPrefs.SetInt(tournamentFoot.playerPrefName, 0);
        PlayerPrefs.SetInt(tournamentTennis.playerPrefName, 0);
        PlayerPrefs.SetInt(tournamentJinx.playerPrefName, 0);
        PlayerPrefs.SetInt(tournamentIdol.playerPrefName, 0);
        PlayerPrefs.SetInt(tournamentSumo.playerPrefName, 0);
        PlayerPrefs.SetInt(tournamentParty.playerPrefName, 0);
    }

}
