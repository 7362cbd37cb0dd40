/*
 * Declares the contracts between the game's sending and receiving sides. IServiceGameClient
 * carries the calls a game client makes: a join notice, time sync requests and tick inputs.
 * ILevelManager repeats its first three members with identical signatures and adds a round
 * transition. IServiceGameListenerClient is the receiving contract, taking full or delta
 * snapshots, state changes and one method per gameplay or presentation event. IClientGS is the
 * connection object: it is updated, sends packets with LiteNetLib delivery methods and is handed
 * the listener it works with, while IPlayerMatch describes one participant's identity, team,
 * liveness and per-tick input.
 */
using System.Collections.Generic;
using LiteNetLib;
using UnityEngine;

public interface IServiceGameClient
{
    void PlayerJoined();
    void TimeSyncRequest(uint timeMs);
    /// <summary>
    /// Per-player overload: sends one player's input for a tick together with the id of the last
    /// received state; the array overload below passes several inputs for the same tick in one
    /// call.
    /// </summary>
    void SendInputs(uint tickId, byte playerId, TickInput tickInput, uint lastStateReceivedId);
    void SendInputs(uint tickId, TickInput[] tickInputs);
}

public interface IServiceGameListenerClient
{
    void SendGameState(GameSnapshot gameSnapshot);
    /// <summary>
    /// Full snapshots and deltas arrive through separate calls, so an implementation has to handle
    /// both.
    /// </summary>
    void SendGameStateDelta(GameSnapshotDelta gameSnapshotDelta);
    void TeamSetupData(Dictionary<byte, byte> teams);

    /// <summary>
    /// Takes two uint millisecond times and pairs with TimeSyncRequest(uint) on IServiceGameClient;
    /// uint milliseconds wrap after about 49.7 days (2^32 ms).
    /// </summary>
    void TimeSyncResponse(uint clientTime, uint timeMs);

    void UpdateState(GameState gameState);
    void UpdateIsTieBreaker(bool isTieBreaker, byte[] playersForTieBreak);

    #region Player

    void PlayPlayerSpawnFx(Vector3 position);
    void SpawnPlayer(byte playerID, Vector3 position);
    void PlayerKillEvent(byte ballId, Vector3 position);

    #endregion


    #region Equipment

    #region DodgeBall

    void DodgeBall_UpdateImpact(byte id, Team team);

    #endregion

    #region SpikeBall

    void SpikeBall_Retract(byte id);
    void Ball_Property_UpdateModel(byte ballId, List<BallModifierType> modifiers);

    #endregion

    #region Spawners

    void SpawnerPlayerSpawn(byte spawnerId, byte playerId);
    void SpawnerBallSpawn(byte spawnerId, PreSpawnBallType type, byte ownerId);

    void LedPanelImpact(byte id, Vector3 contactPoint);

    #endregion

    void KickShootEvent(Vector3 position);
    void InterKickEvent(byte id, Vector3 midPoint);
    void PlayerGettingKicked(byte id);

    /// <summary>
    /// These collision calls pair a byte id with an isPlayer flag, so the flag decides whether the
    /// id is read as a player or as something else.
    /// </summary>
    void ImpactEvent(byte id, bool isPlayer, Vector3 position, float impactAngle);
    void WallCollisionEvent(byte id, bool isPlayer, float force);
    void BallCollisionEvent(byte id, bool isPlayer, float force);

    void InvincibleImpact(byte id, bool isPlayer);

    void TakeImpactEvent(byte id);
    void StopGettingKickedEvent(byte id, bool isPlayer);

    #endregion


    #region PoolParty

    void PoolPartyEvent_PlayerDie(byte diedId, byte killerId);
    void PoolPartyEvent_ScoreCalculated();
    void PoolPartyEvent_PlayerEndGameDisable();

    void PoolPartyEvent_LeadingPlayer(byte id);

    void PoolPartyEvent_ResetRound();

    void PoolPartyEvent_ShowWinnerScreen(byte[] leadingPlayersIds);

    void PoolPartyEvent_AddScore(byte id, int score);
    void PoolPartyEvent_DisplayAddScore(byte id, int scoreAdded);

    #region PoolParty Modifiers

    void PoolPartyModifierEvent_AddModifier(ModifierDataType type, byte id);
    void PoolPartyModifierEvent_RemoveModifier(ModifierDataType type, byte id);

    #endregion

    #endregion


    void ActionEventData(byte id, EventDataType eventDataType);
    void PlayerActionType(byte id, PlayerActionType actionType);

    /// <summary>
    /// Scores are keyed by byte player id, and updateScoreEventType states which scoring step the
    /// update belongs to, with None as its zero value.
    /// </summary>
    void UpdateScore(Dictionary<byte, int> scores, UpdateScoreEventType updateScoreEventType);

    void ShowVoteEvent(int[] modesIds);
    /// <summary>
    /// Maps each mode id to the byte ids of the players who voted for it.
    /// </summary>
    void UpdateVote(Dictionary<int, List<byte>> votesByMode);
    void NextModeVote(int modeId, string sceneName, List<PlayerMatchInfo> playersInfos, byte winningVote);

    void PlayerModifierCanvas_ModifierMessage(byte id, ModifierDataType type, bool gain);

    #region LevelPieces

    #region ButtonController

    void ButtonController_UpdateState(byte id, bool pressed);

    #endregion

    #region TrapDoor

    void TrapDoor_UpdateState(byte id, bool closed);

    #endregion

    #region Hole

    void Hole_AnimateFall(byte Id, bool cameraEvent, bool soundEvent);

    void Hole_GoalHighlight(byte id, bool show);
    void Hole_BlockHole(byte id, bool show);
    void Hole_ShowFlag(byte id, bool show);
    /// <summary>
    /// blinkCount is a byte, so one call can request at most 255 blinks.
    /// </summary>
    void Hole_BlinkHole(byte id, byte blinkCount);

    #endregion
    #region ExplodingBallSpawn

    void TimerExploseBall_Start(byte id);

    void TimerExploseBall_Blink(byte id);

    void TimerExploseBall_Explosion(byte id, Vector3 position);

    #endregion

    #region Tiles

    void Tile_StartFalling(byte Id);
    void Tile_Fell(byte Id);

    #endregion

    #endregion

    #region Sumo

    void Sumo_PlayPlayerFallFx(Vector3 position);

    #endregion

    #region HotPotato

    void HotPotato_StartNewStrikeTimer(float delay);
    void HotPotato_StrikeAndDelayDeath(byte id);
    void HotPotato_HandleToClosestPlayer(Vector3 position, byte id);
    void HotPotato_AddModifier(byte id);
    void HotPotato_RemoveModifier(byte id);
    void HotPotato_ShowGhost(byte id);
    void HotPotato_HideGhost();

    #endregion

    #region Tutorial

    void ValidateTutoKick(byte id);
    void ValidateTutoRoll(byte id);

    #region PoolParty
    void LedPanel_ExtraTime();
    void LedPanel_GoldenGoal();
    void LedPanel_RainbowBall();

    #endregion
    void StartTutoFight();

    #endregion
    #region Idol

    void Idol_Droped(byte id);
    void Idol_Picked_Up(byte id);

    #endregion
}

public interface ILevelManager
{
    void PlayerJoined();
    void TimeSyncRequest(uint timeMs);
    void SendInputs(uint tickId, byte playerId, TickInput tickInput, uint lastStateReceivedId);
    /// <summary>
    /// This is the only member ILevelManager adds beyond the calls it shares with
    /// IServiceGameClient, and the batched SendInputs overload is not part of it.
    /// </summary>
    void SetRoomState_NextRound();
}

public interface IClientGS
{
    void Update();
    /// <summary>
    /// T must be a reference type with a public parameterless constructor; omitting deliveryMethod
    /// uses LiteNetLib's ReliableOrdered, which resends lost packets and delivers them in send
    /// order.
    /// </summary>
    void Send<T>(T packet, DeliveryMethod deliveryMethod = DeliveryMethod.ReliableOrdered) where T : class, new();

    /// <summary>
    /// Registers the IServiceGameListenerClient implementation this connection works with.
    /// </summary>
    void SetServiceGameListenerClient(IServiceGameListenerClient client);

    /// <summary>
    /// Returns the local peer id as an int, whereas player ids elsewhere in these interfaces are
    /// bytes.
    /// </summary>
    int GetLocalPeerId();
}

public interface IPlayerMatch
{
    byte PlayerId { get; set; }
    string Name { get; set; }
    PlayerInput PlayerInput { get; set; }
    PlayerSetupData SetupData { get; set; }

    Team Team { get; set; }

    bool IsAlive { get; set; }

    TickInput ThisTickInput { get; set; }

    void SetTeam(Team newTeam);
    /// <summary>
    /// Tick takes the player id as an int while PlayerId is a byte, so passing PlayerId widens it
    /// implicitly.
    /// </summary>
    void Tick(int PlayerId);
    void UpdateFrame();
}
