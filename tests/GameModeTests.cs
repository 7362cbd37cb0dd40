/*
 * Tests how the game type turns loaded mode data into the current mode, its general and physics
 * data, its stages and the next vote's options, and how it reacts to game events. Each test starts
 * from a reset host and a freshly built main-menu scene, then works through the loader's mode
 * assets and the game type it set up. Most tests set the PlayTutorial pref before
 * InitializeGameModeData, since that pref decides whether the tutorial takes over: 0 or 1 plays
 * it, and 2 skips it.
 */
using System.IO;
using System.Linq;
using PoolParty.Modifiers;
using UnityEngine;
using Xunit;

// Through the main-menu scene that the start builds.
public class GameModeTests
{
    private readonly GameDataLoader loader;
    private readonly GameType gameType;

    public GameModeTests()
    {
        EngineHost.Reset();
        loader = MainMenuScene.Build();
        gameType = loader.gameType;
    }

    [Fact]
    public void LoaderLoadsEveryReferenceIntoGameTypeAndInventory()
    {
        Assert.NotNull(loader.ffaDifficultyData);
        Assert.NotNull(loader.sumoPhysicData);
        Assert.NotNull(loader.playerSetupData3);
        Assert.NotNull(loader.jinxServer);
        Assert.NotNull(loader.postcardVideo1);
        // The current and original general and physics data are the very objects the loader holds,
        // not copies.
        Assert.Same(loader.generalData, gameType.gameGeneralData);
        Assert.Same(loader.generalData, gameType._originalGameGeneralData);
        Assert.Same(loader.physicData, gameType.gamePhysicData);
        Assert.Same(loader.physicData, gameType._originalGamePhysicData);
        Assert.Same(loader.tutoModeData, gameType.tutorialGameMode);
        Assert.Equal(new[] { "Party", "Free For All", "Foot", "Tennis", "Idol", "Golf", "Jinxed", "Sumo" },
            loader.gameModeInventory.MultiplayerModes.Select(mode => mode.displayName));
        Assert.Equal(new[] { loader.ffaModeData, loader.footModeData, loader.golfModeData }, gameType.firstVotePool);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, true)]
    [InlineData(2, false)]
    public void TutorialPlaysUntilItsPrefSaysTwo(int tutorialState, bool plays)
    {
        // With values 0 and 1 the tutorial mode and its special general and physics data replace
        // the chosen mode; with 2 the chosen Free For All data and the loader's defaults stay.
        PlayerPrefs.SetInt("PlayTutorial", tutorialState);
        gameType.InitializeGameModeData(loader.ffaModeData);

        Assert.Equal(plays, gameType.playTutorial);
        Assert.False(gameType.isRandom);
        Assert.Same(plays ? loader.tutoModeData : loader.ffaModeData, gameType.modeData);
        Assert.Same(plays ? loader.tutoModeData : loader.ffaModeData, gameType.gameModeData);
        Assert.Same(plays ? loader.tutoModeData.specialGameGeneralData : loader.generalData, gameType.gameGeneralData);
        Assert.Same(plays ? loader.tutoModeData.specialPhysicData : loader.physicData, gameType.gamePhysicData);
    }

    [Fact]
    public void RandomModeStartsOnItsFirstModeAndTakesItOutOfThePool()
    {
        PlayerPrefs.SetInt("PlayTutorial", 2);
        // Golf is forced as party's first mode, so play starts on golf and golf leaves the pool of
        // seven random modes, leaving six.
        loader.partyModeData._firstGameMode = loader.golfModeData;
        gameType.InitializeGameModeData(loader.partyModeData);

        Assert.True(gameType.isRandom);
        Assert.Same(loader.partyModeData, gameType.originalGameModeData);
        Assert.Same(loader.golfModeData, gameType.gameModeData);
        Assert.Equal(6, gameType.currentPool.Count);
        Assert.DoesNotContain(loader.golfModeData, gameType.currentPool);
    }

    [Fact]
    public void RandomModeWithoutFirstModeStartsOnOneOfItsModes()
    {
        PlayerPrefs.SetInt("PlayTutorial", 2);
        // Without a forced first mode, any of party's random modes may be drawn, and exactly that
        // one leaves the pool.
        gameType.InitializeGameModeData(loader.partyModeData);

        Assert.Contains(gameType.gameModeData, loader.partyModeData.randomModes);
        Assert.Equal(6, gameType.currentPool.Count);
        Assert.DoesNotContain(gameType.gameModeData, gameType.currentPool);
    }

    [Fact]
    public void SpecialDataIsUsedOnlyWhenFlaggedAndPresent()
    {
        // Sumo carries special physics data that replaces the default, while its general data
        // stays the loader's.
        gameType.SetGameModeData(loader.sumoModeData);
        Assert.Same(loader.sumoPhysicData, gameType.gamePhysicData);
        Assert.Same(loader.generalData, gameType.gameGeneralData);

        // Once sumo's special physics is gone, the defaults come back; Free For All keeps the
        // default general data even with special data attached.
        loader.sumoModeData.specialPhysicData = null;
        loader.ffaModeData.specialGameGeneralData = ScriptableObject.CreateInstance<GameGeneralData>();
        gameType.SetGameModeData(loader.sumoModeData);
        Assert.Same(loader.physicData, gameType.gamePhysicData);
        gameType.SetGameModeData(loader.ffaModeData);
        Assert.Same(loader.generalData, gameType.gameGeneralData);
    }

    [Fact]
    public void EachStageComesOnceBeforeAnyRepeats()
    {
        PlayerPrefs.SetInt("PlayTutorial", 2);
        // Golf has two stages: two asks give both, compared after sorting since their order is
        // random, and a third ask still gives one of them.
        gameType.InitializeGameModeData(loader.golfModeData);
        gameType.InitializeGameScene();
        var golfStages = new[] { gameType.GetSceneName(loader.golfModeData), gameType.GetSceneName(loader.golfModeData) };
        Assert.Equal(loader.golfModeData.stagesName.OrderBy(x => x), golfStages.OrderBy(x => x));
        Assert.Contains(gameType.GetSceneName(loader.golfModeData), loader.golfModeData.stagesName);

        gameType.InitializeGameModeData(loader.partyModeData);
        gameType.InitializeGameScene();
        // Assert.Single with a value only checks that Beach_01 appears once in availableSceneName.
        // Free For All then gives Beach_01 and Japan_01 once each, and golf's next stage is
        // Beach_04.
        Assert.Single(gameType.availableSceneName, "Beach_01");
        var ffaStages = new[] { gameType.GetSceneName(loader.ffaModeData), gameType.GetSceneName(loader.ffaModeData) };
        Assert.Equal(new[] { "Beach_01", "Japan_01" }, ffaStages.OrderBy(x => x));
        Assert.Equal("Beach_04", gameType.GetSceneName(loader.golfModeData));
        Assert.Contains(gameType.GetSceneName(loader.ffaModeData), loader.ffaModeData.stagesName);
    }

    [Fact]
    public void MaxScoreTieBreakerAndRulesOfAMode()
    {
        var mode = loader.footModeData;
        // Foot's maxScore reads the MaxScore pref: 5 gives 15 and writes 15 back, 9 is kept as is,
        // and in single-player it is 15 whatever the pref holds.
        PlayerPrefs.SetInt("MaxScore", 5);
        Assert.Equal(15, mode.maxScore);
        Assert.Equal(15, PlayerPrefs.GetInt("MaxScore"));
        PlayerPrefs.SetInt("MaxScore", 9);
        Assert.Equal(9, mode.maxScore);
        gameType.singlePlayer = true;
        Assert.Equal(15, mode.maxScore);

        // The tie-breaker mode is set through EngineHost.SetField; with sameModeForTieBreaker on,
        // TieBreakerMode returns the mode itself instead.
        EngineHost.SetField(mode, "_tieBreakerMode", loader.sumoModeData);
        Assert.Same(loader.sumoModeData, mode.TieBreakerMode);
        mode.sameModeForTieBreaker = true;
        Assert.Same(mode, mode.TieBreakerMode);

        mode.endCondition.Add(EndCondition.ReachMaxScore);
        mode.typeOfMultiplayerGame = MultiplayerType.FreeForAll;
        mode.roundPointSystem = PointSystem.Score;
        mode.gameScoringSystem = ScoringSystem.Podium;
        Assert.True(mode.EndConditionHas(EndCondition.ReachMaxScore));
        Assert.False(mode.EndConditionHas(EndCondition.Duration));
        Assert.True(mode.CompareMultiplayerType(MultiplayerType.FreeForAll));
        Assert.False(mode.CompareMultiplayerType(MultiplayerType.Team));
        Assert.True(mode.ComparePointSytem(PointSystem.Score));
        Assert.True(mode.CompareScoringSytem(ScoringSystem.Podium));
    }

    [Fact]
    public void AfterTheTutorialTheVoteOffersTheFirstPool()
    {
        PlayerPrefs.SetInt("PlayTutorial", 1);
        gameType.InitializeGameModeData(loader.partyModeData);

        // With the tutorial still due (pref 1), the first vote returns firstVotePool itself, the
        // same list object.
        Assert.Same(gameType.firstVotePool, gameType.GetNextVoteOptions());
    }

    [Fact]
    public void AFullPoolOffersThreeDifferentModes()
    {
        PlayerPrefs.SetInt("PlayTutorial", 1);
        gameType.InitializeGameModeData(loader.partyModeData);
        // With pref 1 the tutorial comes first, so all seven random modes stay in the pool;
        // clearing playTutorial makes the next calls draw from the pool instead of returning
        // firstVotePool.
        Assert.Equal(7, gameType.currentPool.Count);
        gameType.playTutorial = false;

        for (int i = 0; i < 20; i++)
        {
            var options = gameType.GetNextVoteOptions();
            Assert.Equal(3, options.Distinct().Count());
            Assert.All(options, mode => Assert.Contains(mode, loader.partyModeData.randomModes));
        }
    }

    [Fact]
    public void OtherwiseTheVoteTakesTwoFromThePoolAndOneNotLastPlayed()
    {
        PlayerPrefs.SetInt("PlayTutorial", 2);
        // Free For All is forced as the mode just played, so it must not be offered, and the first
        // two options come from the pool.
        loader.partyModeData._firstGameMode = loader.ffaModeData;
        gameType.InitializeGameModeData(loader.partyModeData);

        for (int i = 0; i < 20; i++)
        {
            var options = gameType.GetNextVoteOptions();
            Assert.Equal(3, options.Distinct().Count());
            Assert.Contains(options[0], gameType.currentPool);
            Assert.Contains(options[1], gameType.currentPool);
            Assert.DoesNotContain(loader.ffaModeData, options);
        }
    }

    [Fact]
    public void AVoteWithTooFewModesLeavesTheMissingOptionEmpty()
    {
        PlayerPrefs.SetInt("PlayTutorial", 2);
        // Only three random modes, with Free For All played first, leave Foot and Golf as the
        // first two options (sorted by name here) and nothing for the third.
        loader.partyModeData.randomModes = new[] { loader.ffaModeData, loader.footModeData, loader.golfModeData };
        loader.partyModeData._firstGameMode = loader.ffaModeData;
        gameType.InitializeGameModeData(loader.partyModeData);

        var options = gameType.GetNextVoteOptions();
        Assert.Equal(new[] { loader.footModeData, loader.golfModeData }, options.Take(2).OrderBy(mode => mode.displayName));
        Assert.Null(options[2]);

        // With pref 1 and just two random modes, the pool holds only two, so the third option is
        // null again.
        PlayerPrefs.SetInt("PlayTutorial", 1);
        loader.partyModeData.randomModes = new[] { loader.footModeData, loader.golfModeData };
        gameType.InitializeGameModeData(loader.partyModeData);
        gameType.playTutorial = false;

        Assert.Null(gameType.GetNextVoteOptions()[2]);
    }

    [Fact]
    public void VoteSelectionTurnsIntoIdsAndBack()
    {
        var inventory = GameModeInventory.Instance;
        var selection = new[] { loader.golfModeData, loader.partyModeData, loader.sumoModeData }.ToList();

        int[] ids = inventory.GetModesIds(selection);
        // The ids match positions in the inventory order checked above, Party 0, Golf 5 and Sumo
        // 7, and they map back to the same modes in the same order.
        Assert.Equal(new[] { 5, 0, 7 }, ids);
        Assert.Equal(selection, inventory.GetModesFromIds(ids));

        var stray = ScriptableObject.CreateInstance<MultiplayerModeData>();
        stray.displayName = "Stray";
        // The mode-not-found message goes to standard output, so Console.Out is swapped for a
        // StringWriter and put back in finally for the tests that follow.
        var log = new StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            inventory.GetModesIds(new[] { stray }.ToList());
        }
        finally
        {
            System.Console.SetOut(console);
        }
        Assert.Contains("Mode not found", log.ToString());
    }

    [Fact]
    public void GameTypeHearsGameEventsWhileItLives()
    {
        PlayerPrefs.SetInt("PlayTutorial", 2);
        gameType.InitializeGameModeData(loader.ffaModeData);

        // UIStartGame clears showGameModeDescription and MaxScoreReached sets it; the same type
        // raised as a client event leaves it set.
        PoolPartyEvent.Trigger(PoolPartyEventTypes.UIStartGame);
        Assert.False(gameType.showGameModeDescription);
        PoolPartyEvent.Trigger(PoolPartyEventTypes.MaxScoreReached);
        Assert.True(gameType.showGameModeDescription);
        PoolPartyClientEvent.Trigger(PoolPartyEventTypes.UIStartGame);
        Assert.True(gameType.showGameModeDescription);

        // In party mode UIStartGame leaves the flag set, and ShowVote turns playTutorial off.
        gameType.InitializeGameModeData(loader.partyModeData);
        PoolPartyEvent.Trigger(PoolPartyEventTypes.UIStartGame);
        Assert.True(gameType.showGameModeDescription);

        gameType.playTutorial = true;
        PoolPartyEvent.Trigger(PoolPartyEventTypes.ShowVote);
        Assert.False(gameType.playTutorial);

        // Once the game type's object is destroyed, UIStartGame with isRandom off leaves the flag
        // set, so the game type no longer reacts to it.
        gameType.isRandom = false;
        Object.Destroy(gameType.gameObject);
        PoolPartyEvent.Trigger(PoolPartyEventTypes.UIStartGame);
        Assert.True(gameType.showGameModeDescription);
    }
}
