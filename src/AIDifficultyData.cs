/*
 * Holds the tuning numbers for one bot difficulty as an asset made from the editor. Each asset
 * pairs a bot level with a game mode and carries aim randomness, input refresh intervals, distance
 * thresholds, and bound, cooldown and probability sets for the wander, annoy, spike, defense and
 * pink behaviours.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AIDifficulty", menuName = "PoolParty/AI/AIDifficulty_Data")]
public class AIDifficultyData : ScriptableObject
{
    public BotLevel botLevel;
    public MultiplayerGameMode gameMode;

    [Tooltip("degrees of randomness when aiming")]
    public float        randomness;

    [Tooltip("refresh rate of the roll input in seconds")]
    public float        refreshRateRoll;
    [Tooltip("refresh rate of the standUp input in seconds")]
    public float        refreshRateStandUp;
    [Tooltip("refresh rate of the kick input in seconds")]
    public float        refreshRateKick;
    public float        refreshRateKickAnnoy;
    public float        refreshRateKickDefense;
    
    [Tooltip("Max delay before starting ai behaviour")]    
    public float        MaxStartDelay;
    [Tooltip("Chance to chose the best target  1 = always chose best target")]
    public float        choseBestTargetChance;

    /// <summary>
    /// Each behaviour group below uses the same pattern of lower and upper bound, maximum cooldown
    /// and probability. The class applies no range checks, so keeping each lower bound under its
    /// upper bound is up to whoever fills the asset.
    /// </summary>
    public float        wanderLowerBound;
    public float        wanderUpperBound;
    public float        wanderProbability;
    public float        wanderCooldownMax;

    public float        distanceToRoll;
    public float        distanceToStandUp;

    public float        annoyLowerBound;
    public float        annoyUpperBound;
    public float        annoyCooldownMax;
    public float        annoyProbability;

    public float        dotThreshold;
    public float        closeForKickThreshold;

    public float        spikeLowerBound;
    public float        spikeUpperBound;
    public float        spikeCooldownMax;
    public float        spikeProbability;
    public float        veryCloseThreshold;

    /// <summary>
    /// This is the only float with an initializer, so a new asset starts with 12 here and 0 in
    /// every other float until set in the inspector.
    /// </summary>
    public float        magnitudeBound = 12.0f;

    public float        minBoundForRelease;
    public float        maxBoundForRelease;

    public float        defenseDelay;
    public float        defenseLowerBound;
    public float        defenseUpperBound;
    public float        defenseLerpLower;
    public float        defenseLerpUpper;
    public float        defenseCooldownMax;
    public float        defenseProbability;

    public float        pinkCooldownMax;
    public float        pinkProbability;
    public float        pinkLowerBound;
    public float        pinkUpperBound;

    public float        distanceMultiplier;

    /// <summary>
    /// Reaction bounds come as separate solo and duo left/right pairs, so each pair needs its own
    /// values.
    /// </summary>
    public float        leftReactionBoundSolo;
    public float        rightReactionBoundSolo;
    public float        leftReactionBoundDuo;
    public float        rightReactionBoundDuo;    

    public float        accuratePreShotDistance;
}
