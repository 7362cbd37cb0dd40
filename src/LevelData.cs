/*
 * Per-level settings asset made from the Unity asset menu: limits on holes, goals and events,
 * spike ball counts, arena feature flags, terrain and ambiance types, and a ball spawn point.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LevelData", menuName = "PoolParty/Level/LevelData")]
public class LevelData : ScriptableObject
{
    public int maxActiveHoles;
    public int maxActiveGoals;
    public int maxActiveEvents;
    public int minSpikeBallOnField;
    public int maxSpikeBallOnField;
    public bool shouldUseTube;
    public bool hasLedWall;
    public bool hasSideForTeams;
    public TerrainType terrainType;
    public AmbianceType ambianceType;
    
    [Header("Football/Idol")]
    public Vector3 ballSpawnPoint;
}
