/// <summary>
/// Defines the named constant sets that the rest of the game code exchanges: terrain, player and
/// ball states, game modes and flow states, scoring rules, teams, modifiers and event kinds. Each
/// member takes its implicit value in declaration order, starting at zero. Adding, removing or
/// reordering a member therefore renumbers every member after it, which matters to anything that
/// stores or exchanges the numeric value. Enums declared with byte hold values 0 to 255 in one
/// byte, and the rest use int.
/// </summary>
public enum TerrainType
{
    Grass,
    Rubber
}

public enum PlayerActionType : byte
{
    Kill,
    Score,
    Death,
    Interception
}

public enum EventDataType : byte
{
    Assist,
    DoubleKill,
    TripleKill,
    Sniper,
    ReboundKill,
    ReboundGoal,
    Revenge,
    Save
}

public enum MultiplayerGameMode
{
    FFA,
    Pool,
    Foot,
    Tennis,
    Jinx,
    Idol,
    Sumo,
    Party,
    /// <summary>
    /// None is value 8 and Tutorial is 9, so a default-initialised MultiplayerGameMode is FFA
    /// rather than None.
    /// </summary>
    None,
    Tutorial
}

public enum PlayerModifierType
{
    Neutral,
    Ammo,
    Stronger,
    HotPotato,
}

public enum PoolPartyEventTypes
{
    LevelStart,
    SpawnComplete,
    GameOver,
    PlayerLose,
    UIStartGame,
    GoldenGoalAnimStart,
    Tie,
    RemoveScore,
    PlayerDie,
    PlayerLeader,
    TimeOut,
    MaxScoreReached,
    AddScore,
    SpawnAlert,
    PlayerRevealed,
    PlayerActivated,
    UIScoreOver,
    BallExploded,
    BallSpawned,
    ScoreCalculated,
    PlayerEndGameDisable,
    ShowWinningScreen,
    RevealScoreBoard,
    WaitForBallToDespawn,
    BallDespawnedFromStage,
    WheelOfFortuneCompleted,
    BallAdded,
    BallRemoved,
    ResetRound,
    PlayerStun,
    PlayerLoseCrown,
    PlayerGainCrown,
    /// <summary>
    /// None sits at value 32, after the event kinds, so default(PoolPartyEventTypes) is LevelStart,
    /// not None; code that needs an unset marker has to assign None explicitly.
    /// </summary>
    None,
    ValidateTutoRoll,
    ValidateTutoKick,
    StartTutoFight,
    ShowVote,
    TimeOutExtraTime,
    IdolPickedUp,
    IdolDroped,
    MuteSfx,
    UnMuteSfx,
    BallSpawnAlert
}

public enum KickStateValues : byte
{
    None,
    MoveForward,
    MoveToTarget,
    KickAim,
    Shoot,
    Reset,
    Interkick,
}

public enum MultiplayerType
{
    Team,
    FreeForAll,
}

public enum Team : byte
{
    /// <summary>
    /// Neutral is 0 and Team1 to Team4 map to 1 to 4, so a Team field left at its default is
    /// Neutral.
    /// </summary>
    Neutral,
    Team1,
    Team2,
    Team3,
    Team4,
}

public enum GameMode
{
    Neutral,
    HotPotato,
    Tennis,
    Tutorial

}

public enum PoolPartyModifierEventTypes
{
    AddModifier,
    RemoveModifier,
    /// <summary>
    /// None is the last value, 2, so the default of this enum is AddModifier.
    /// </summary>
    None
}

public enum PointSystem
{
    Kill,
    Score,
    Both,
    Round
}

public enum ScoringSystem
{
    WinnerTakesAll,
    LastBallAlive,
    Podium,
    Point,
    OrderOfDeath
}

public enum EndCondition
{
    Duration,
    ReachMaxScore,
    LastBallStanding
}

public enum PlayerState : byte
{
    Standing,
    Kicking,
    Stunned,
    Rolling,
    ChargingShot,
    Handled,
    Chassed,
    Freezed,
    GettingKicked,
    StandingUp,
    Dashing
}

public enum killReason
{
    Spike,
    SpikeBall,
    SpikeWall,
    Hole,
    Explosion,
    Chassed,
    HotPotato,
    KillPlane
}

public enum GameState : byte
{
    /// <summary>
    /// Byte-backed with twenty states numbered 0 to 19 in declaration order; an unset GameState
    /// reads as Initialisation.
    /// </summary>
    Initialisation,

    PostCard,
    CanFlipPostCard,
    PostCardFlipped,
    CanSkipFlipedPostCard,
    DescriptionScreen,
    ControlsDescriptionScreen,
    CanSkipControlsDescription,
    CanSkipDescription,
    RevealPlayers,
    Countdown,
    Running,
    Finished,
    RevealScoreBoard,
    ShowScore,
    NextRound,
    GameOver,
    RandomMatch,
    NonRandomMatch,
    TieBreaker,
}

public enum UpdateScoreEventType : byte
{
    None,
    SpawnPlayerScorePanel,
    AddScoresForRound
}

public enum ModifierDataType : byte
{
    Ammo,
    BlackHole,
    DropppingCoin,
    Explosive,
    Fire,
    Freeze,
    HotPotato,
    HotPotatoPlayer,
    Ninja,
    Spike,
    Stronger,
    Trail
}

public enum PlayerEffect : byte
{
    None,
    Freeze,
    Chasser,
    Fire,
    Stun,
    Invincible,
}

public enum PreSpawnBallType
{
    SpikeBall,
    NeutralBall,
    ExplosiveBall,
    GoldenBall,
    RainbowBall,
    FootBall,
    DodgeBall,
    TennisBall,
    SpecialRainbowBall
}

/// <summary>
/// The explicit int base matches the default enum base and changes neither size nor values.
/// </summary>
public enum GamePreset : int
{
    Multiplayer,
    Singleplayer
}

public enum SpeedState : byte
{
    None,
    Regular,
    High,
    Devastating,
    Unstoppable
}

public enum PickabaleType : byte
{
    Pickabale,
    Idol,
    MoneyBag,
    Jinx
}
