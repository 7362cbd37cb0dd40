using UnityEngine;

/// <summary>
/// Editor-created asset holding the minimum, target and maximum ball counts and the minimum,
/// default and maximum spawn delays of a pool preset.
/// </summary>
[CreateAssetMenu(fileName = "PoolPresetData", menuName = "PoolParty/Game/PoolPreset_Data")]
public class PoolPresetData : ScriptableObject
{
    public int maxBallCount;
    public int targetedBallCount;
    public int minBallCount;
    public float maxDelayBetweenSpawn;
    public float delayBetweenSpawn;
    public float minDelayBetweenSpawn;
}
