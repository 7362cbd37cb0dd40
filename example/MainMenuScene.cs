/*
 * Builds the main-menu scene in memory and returns its GameDataLoader. Build makes the data assets
 * first: physics, one MultiplayerModeData per mode, player setups, achievement tiers and sound
 * events. It then makes objects that start inactive, fills their fields and activates them
 * together at the end. Private fields are set by exact name through EngineHost.SetField, so
 * renaming one of them fails only at run time, with MissingFieldException.
 */
using System;
using FMODUnity;
using PoolParty.Modifiers;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Video;

/// <summary>
/// The main-menu scene as the engine would load it: its objects, with the fields the inspector fills,
/// and the assets they reference, made here as blank placeholders.
/// </summary>
public static class MainMenuScene
{
    /// <summary>
    /// Every field is set before any object is activated. In Unity, a component added to an
    /// inactive object gets Awake only on activation, so nothing runs while the wiring is half
    /// done.
    /// </summary>
    public static GameDataLoader Build()
    {
        var generalData = ScriptableObject.CreateInstance<GameGeneralData>();
        // The general physics asset (40) goes to the loader's _PhysicData. The sumo one (25) is a
        // single instance shared by the Sumo mode's specialPhysicData and the loader's
        // _SumoPhysicData.
        var physicData = Physics(40f);
        var sumoPhysicData = Physics(25f);

        // The tutorial gets its own general data and its own physics asset (30); the loader is
        // given neither of them.
        var tutorial = Mode("Tutorial", MultiplayerGameMode.Tutorial, "Tutorial_01");
        tutorial.gameMode = GameMode.Tutorial;
        tutorial.useSpecialGeneralData = true;
        tutorial.specialGameGeneralData = ScriptableObject.CreateInstance<GameGeneralData>();
        tutorial.useSpecialPhysicData = true;
        tutorial.specialPhysicData = Physics(30f);

        // Modes whose gameMode is not set here keep that field's default. One stage name may serve
        // several modes, as Beach_01 does for Free For All and Golf.
        var ffa = Mode("Free For All", MultiplayerGameMode.FFA, "Beach_01", "Japan_01");
        var foot = Mode("Foot", MultiplayerGameMode.Foot, "Beach_02", "Japan_02");
        var tennis = Mode("Tennis", MultiplayerGameMode.Tennis, "Beach_03");
        tennis.gameMode = GameMode.Tennis;
        var idol = Mode("Idol", MultiplayerGameMode.Idol, "Japan_03");
        var golf = Mode("Golf", MultiplayerGameMode.Pool, "Beach_01", "Beach_04");
        var jinxed = Mode("Jinxed", MultiplayerGameMode.Jinx, "Japan_01", "Japan_04");
        jinxed.gameMode = GameMode.HotPotato;
        var sumo = Mode("Sumo", MultiplayerGameMode.Sumo, "Japan_05");
        sumo.useSpecialPhysicData = true;
        sumo.specialPhysicData = sumoPhysicData;
        // Party is called with no stage names, so params gives an empty array, not null. It picks
        // from the seven other modes; neither the tutorial nor Party itself is among them.
        var party = Mode("Party", MultiplayerGameMode.Party);
        party.useRandomMode = true;
        party.randomModes = new[] { ffa, foot, tennis, idol, golf, jinxed, sumo };

        var inventory = Inactive("GameModeInventory").AddComponent<GameModeInventory>();
        var gameType = Inactive("GameType").AddComponent<GameType>();

        var loader = Inactive("GameDataLoader").AddComponent<GameDataLoader>();
        loader.gameModeInventory = inventory;
        loader.gameType = gameType;
        // Each of these wraps the asset in an AssetReference. SetField searches the loader's class
        // and then its base classes for the field, and throws if no field has that name.
        Fill(loader, "_ffaDifficulty", ScriptableObject.CreateInstance<AIDifficultyData>());
        Fill(loader, "_tutoModeData", tutorial);
        Fill(loader, "_partyModeData", party);
        Fill(loader, "_ffaModeData", ffa);
        Fill(loader, "_GolfModeData", golf);
        Fill(loader, "_SumoModeData", sumo);
        Fill(loader, "_FootModeData", foot);
        Fill(loader, "_TennisModeData", tennis);
        Fill(loader, "_IdolModeData", idol);
        Fill(loader, "_JinxedModeData", jinxed);
        Fill(loader, "_GeneralData", generalData);
        Fill(loader, "_PhysicData", physicData);
        Fill(loader, "_SumoPhysicData", sumoPhysicData);
        // These four are public fields, so they are set directly. Each player setup gets its own
        // blank texture and colour palette.
        loader._playerSetupData = new AssetReference(PlayerSetup("Player1"));
        loader._playerSetupData1 = new AssetReference(PlayerSetup("Player2"));
        loader._playerSetupData2 = new AssetReference(PlayerSetup("Player3"));
        loader._playerSetupData3 = new AssetReference(PlayerSetup("Player4"));
        // The server and client prefabs are inactive objects that nothing here activates. They are
        // passed as AssetReferenceGameObject, not through Fill.
        EngineHost.SetField(loader, "_idolServer", new AssetReferenceGameObject(Prefab("IdolServer")));
        EngineHost.SetField(loader, "_idolClient", new AssetReferenceGameObject(Prefab("IdolClient")));
        EngineHost.SetField(loader, "_jinxServer", new AssetReferenceGameObject(Prefab("JinxServer")));
        EngineHost.SetField(loader, "_jinxClient", new AssetReferenceGameObject(Prefab("JinxClient")));
        Fill(loader, "_postcardVideo1", new VideoClip { name = "Postcard1" });

        // Each counted achievement gets two tiers, at 1 and 3. The one-off ones get a single tier
        // at 1, and the tournament ones a single tier at 2.
        var achivements = Inactive("AchivementsManager").AddComponent<AchivementsManager>();
        achivements.gamePlayed = Achivements("GamePlayed");
        achivements.playerKilledInTrap = Achivements("KilledInTrap");
        achivements.playerKilledBySpikeBall = Achivements("KilledBySpikeBall");
        achivements.playerKilledByGhost = Achivements("KilledByGhost");
        achivements.playerKilledInHole = Achivements("KilledInHole");
        achivements.playerKilledInSumo = Achivements("KilledInSumo");
        achivements.footballScoredPoint = Achivements("FootballPoint");
        achivements.tennisScoredPoint = Achivements("TennisPoint");
        achivements.idolScoredPoint = Achivements("IdolPoint");
        achivements.billardScoredPoint = Achivements("PoolPoint");
        achivements.tuto = Achivement("Tuto", 1);
        achivements.tieBreaker = Achivement("TieBreaker", 1);
        achivements.foot71 = Achivement("Foot71", 1);
        achivements.tennis01 = Achivement("Tennis01", 1);
        achivements.tournamentParty = Achivement("TournamentParty", 2);
        achivements.tournamentFfa = Achivement("TournamentFfa", 2);
        achivements.tournamentPool = Achivement("TournamentPool", 2);
        achivements.tournamentFoot = Achivement("TournamentFoot", 2);
        achivements.tournamentTennis = Achivement("TournamentTennis", 2);
        achivements.tournamentJinx = Achivement("TournamentJinx", 2);
        achivements.tournamentIdol = Achivement("TournamentIdol", 2);
        achivements.tournamentSumo = Achivement("TournamentSumo", 2);

        var steam = Inactive("SteamIntegration").AddComponent<SteamIntegration>();

        // The sound player and the sound manager share this one object. Activating soundManager's
        // object below therefore switches the player on too, though the player is not in that
        // list.
        var sound = Inactive("SoundManager");
        var soundPlayer = sound.AddComponent<SoundPlayer>();
        soundPlayer.isMain = true;
        soundPlayer.isMusicPlayer = true;
        var soundManager = sound.AddComponent<SoundManagerPoolParty>();
        soundManager.soundPlayer = soundPlayer;
        soundManager.titleScreenEvent = SoundEvent();
        soundManager.gameLoopEvent = SoundEvent();
        soundManager.onHoverEvent = SoundEvent();

        // Objects are activated in this order. Activating a component's gameObject switches on
        // every component on it.
        foreach (Component component in new Component[] { inventory, gameType, loader, achivements, steam, soundManager })
        {
            component.gameObject.SetActive(true);
        }
        return loader;
    }

    private static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    private static GameObject Prefab(string name) => Inactive(name);

    private static void Fill(GameDataLoader loader, string field, UnityEngine.Object asset)
    {
        EngineHost.SetField(loader, field, new AssetReference(asset));
    }

    private static MultiplayerModeData Mode(string displayName, MultiplayerGameMode mode, params string[] stagesName)
    {
        var data = ScriptableObject.CreateInstance<MultiplayerModeData>();
        data.name = displayName;
        data.displayName = displayName;
        data.multiplayerGameMode = mode;
        data.stagesName = stagesName;
        return data;
    }

    private static GamePhysicData Physics(float devestatingVelocity)
    {
        var data = ScriptableObject.CreateInstance<GamePhysicData>();
        data.devestatingVelocity = devestatingVelocity;
        return data;
    }

    private static PlayerSetupData PlayerSetup(string playerId)
    {
        var data = ScriptableObject.CreateInstance<PlayerSetupData>();
        data.playerId = playerId;
        data.texture = new Texture2D();
        data.colorPalette = ScriptableObject.CreateInstance<PlayerColorPalette>();
        return data;
    }

    /// <summary>
    /// For key KilledInTrap this gives ACH_KILLEDINTRAP_1 with amount 1 and ACH_KILLEDINTRAP_3 with
    /// amount 3. Both carry playerPrefName KilledInTrap.
    /// </summary>
    private static AchivementsData[] Achivements(string key)
    {
        return new[] { Achivement(key, 1), Achivement(key, 3) };
    }

    private static AchivementsData Achivement(string key, int amount)
    {
        var data = ScriptableObject.CreateInstance<AchivementsData>();
        // ToUpperInvariant keeps the id the same whatever the machine's culture. For key
        // TournamentSumo and amount 2 the id is ACH_TOURNAMENTSUMO_2.
        data.IdName = "ACH_" + key.ToUpperInvariant() + "_" + amount;
        data.amount = amount;
        data.playerPrefName = key;
        return data;
    }

    private static EventReference SoundEvent()
    {
        // Each call gets a fresh random GUID, so the three sound events differ from each other and
        // from run to run.
        return new EventReference { Guid = new FMOD.GUID(Guid.NewGuid()) };
    }
}
