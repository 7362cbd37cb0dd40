/*
 * Checks that the achievement manager's counters, kept in PlayerPrefs, unlock the matching Steam
 * achievements at their thresholds, that Steam's unlocks can be fetched back into the counters,
 * and that a separate tracker component counts each kind. The constructor resets the host, builds
 * the main menu and runs one 1/60 s frame before it reads the two singletons. It then clears both
 * Steam's unlocks and the local counters, so each test starts from zero.
 */
using Steamworks;
using Steamworks.Data;
using UnityEngine;
using Xunit;

// Through the main-menu scene that the start builds, after its first frame has started Steam.
public class AchievementTests
{
    private readonly AchivementsManager manager;
    private readonly SteamIntegration steam;

    public AchievementTests()
    {
        EngineHost.Reset();
        MainMenuScene.Build();
        EngineHost.Frame(1f / 60f);
        manager = AchivementsManager.Instance;
        steam = SteamIntegration.Instance;
        steam.ClearAchivementProgression();
        manager.Reset();
    }

    [Fact]
    public void CountsUnlockTheirAchievementsOnSteamAtTheirAmounts()
    {
        Assert.True(SteamClient.IsValid);

        // The asserts tie each threshold to the suffix of the achievement id: one game already
        // unlocks _1, while _3 stays locked until the third call brings GamePlayed to 3.
        manager.IncrementGamePlayed();
        Assert.True(steam.IsThisAchivementUnlocked("ACH_GAMEPLAYED_1"));
        Assert.False(steam.IsThisAchivementUnlocked("ACH_GAMEPLAYED_3"));
        manager.IncrementGamePlayed();
        manager.IncrementGamePlayed();
        Assert.Equal(3, PlayerPrefs.GetInt("GamePlayed"));
        Assert.True(steam.IsThisAchivementUnlocked("ACH_GAMEPLAYED_3"));
        Assert.False(steam.IsThisAchivementUnlocked("ACH_KILLEDINTRAP_1"));

        // One call each unlocks the first tutorial and Foot71 achievements and leaves the tennis
        // one locked.
        manager.IncrementTuto();
        manager.IncrementFoot71();
        Assert.Equal(1, PlayerPrefs.GetInt("Tuto"));
        Assert.True(steam.IsThisAchivementUnlocked("ACH_TUTO_1"));
        Assert.True(steam.IsThisAchivementUnlocked("ACH_FOOT71_1"));
        Assert.False(steam.IsThisAchivementUnlocked("ACH_TENNIS01_1"));

        // One Foot win leaves TournamentFoot at 1, below the _2 achievement; the second win
        // unlocks it, and the Free For All tournament count stays 0.
        manager.IncrementTournamentWon(MultiplayerGameMode.Foot);
        Assert.Equal(1, PlayerPrefs.GetInt("TournamentFoot"));
        Assert.False(steam.IsThisAchivementUnlocked("ACH_TOURNAMENTFOOT_2"));
        manager.IncrementTournamentWon(MultiplayerGameMode.Foot);
        Assert.True(steam.IsThisAchivementUnlocked("ACH_TOURNAMENTFOOT_2"));
        Assert.Equal(0, PlayerPrefs.GetInt("TournamentFfa"));
    }

    [Fact]
    public void FetchRaisesCountsToWhatSteamHasUnlockedAndClearClearsSteam()
    {
        // Steam already holds ghost level 3 while the local count says 1, so the fetch raises the
        // count to 3; a counter with nothing unlocked stays 0.
        new Achievement("ACH_KILLEDBYGHOST_3").Trigger();
        PlayerPrefs.SetInt("KilledByGhost", 1);

        steam.FetchAchivementProgression();
        Assert.Equal(3, PlayerPrefs.GetInt("KilledByGhost"));
        Assert.Equal(0, PlayerPrefs.GetInt("KilledInHole"));

        steam.ClearAchivementProgression();
        Assert.False(steam.IsThisAchivementUnlocked("ACH_KILLEDBYGHOST_3"));
    }

    [Fact]
    public void ResetZeroesEveryCounter()
    {
        manager.IncrementPoolScoredPoint();
        manager.IncrementTieBreaker();
        manager.IncrementTournamentWon(MultiplayerGameMode.Party);

        manager.Reset();

        Assert.Equal(0, PlayerPrefs.GetInt("PoolPoint"));
        Assert.Equal(0, PlayerPrefs.GetInt("TieBreaker"));
        Assert.Equal(0, PlayerPrefs.GetInt("TournamentParty"));
    }

    [Fact]
    public void WithoutSteamIntegrationCountingGoesOnAndNothingUnlocks()
    {
        // With the integration's object destroyed, it compares equal to null, yet counting still
        // reaches 1 while the Steam achievement stays locked.
        Object.Destroy(steam.gameObject);

        manager.IncrementPlayerKilledInSumo();

        Assert.Equal(1, PlayerPrefs.GetInt("KilledInSumo"));
        Assert.False(new Achievement("ACH_KILLEDINSUMO_1").State);
    }

    [Fact]
    public void QuittingShutsSteamDown()
    {
        EngineHost.Quit();

        Assert.False(SteamClient.IsValid);
    }

    [Fact]
    public void TrackerCountsEachKindAndResets()
    {
        // Expected values follow the field order in Counts: two games played, then one of each
        // other kind.
        var tracker = new GameObject("Tracker").AddComponent<AchivementsTrackerData>();
        tracker.IncrementGamePlayed();
        tracker.IncrementGamePlayed();
        tracker.IncrementPlayerKilledByGhost();
        tracker.IncrementPlayerKilledInTrap();
        tracker.IncrementPlayerKilledbySpikeBall();
        tracker.IncrementPlayerKilledInHole();
        tracker.IncrementPlayerKilledInSumo();
        tracker.IncrementFootballScoredPoint();
        tracker.IncrementTennisScoredPoint();
        tracker.IncrementIdolScoredPoint();
        tracker.IncrementBillardScoredPoint();

        Assert.Equal(new[] { 2, 1, 1, 1, 1, 1, 1, 1, 1, 1 }, Counts(tracker));
        tracker.ResetAll();
        Assert.Equal(new int[10], Counts(tracker));
    }

    private static int[] Counts(AchivementsTrackerData tracker)
    {
        return new[]
        {
            tracker.gamePlayed, tracker.playerKilledByGhost, tracker.playerKilledInTrap, tracker.playerKilledBySpikeBall,
            tracker.playerKilledInHole, tracker.playerKilledInSumo, tracker.footballScoredPoint, tracker.tennisScoredPoint,
            tracker.idolScoredPoint, tracker.billardScoredPoint
        };
    }
}
