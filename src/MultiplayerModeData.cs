/*
 * Describes one multiplayer mode as a ScriptableObject asset made from the editor menu: timing,
 * scoring and end conditions, team, respawn and lives settings, stage names, and lists of rule and
 * event objects. Most members are settings read elsewhere. The code here resolves the maximum
 * score from player preferences, chooses the tie-breaker mode, picks a random stage and compares
 * the enum-style settings.
 */
using System;
using System.Collections.Generic;
using PoolParty.Modifiers;
using UnityEngine;
using UnityEngine.AddressableAssets;


[CreateAssetMenu(fileName = "MultiplayerModeData", menuName = "PoolParty/Game/MultiplayerMode_Data")]
public class MultiplayerModeData : GameModeData
{
    public float gameDuration;
    public int showTimerAt;
    public bool timeOutTriggerEndOfGame;
    public int roundMaxScore;
    public GameMode gameMode;
    public MultiplayerGameMode multiplayerGameMode;
    public float cashPrize;
    public bool isSinglePlayer;

    [Header("Multiplayer Parameters")] public List<EndCondition> endCondition;
    public bool hasMultipleRounds;
    public MultiplayerType typeOfMultiplayerGame;
    public PointSystem roundPointSystem;
    public ScoringSystem gameScoringSystem;
    public bool sameModeForTieBreaker;
    [SerializeField] public MultiplayerModeData _firstGameMode;
    [SerializeField] private MultiplayerModeData _tieBreakerMode;

    public bool losePointIfKilledHimself;
    
    [Header("Team Parameters")]
    [Tooltip("Only needed if type of the game is Team")] public int maxPlayerInTeam;
    public bool displayTeamScorePanel;
    public bool aimAssistOnlyOnTeamHole;
    
    [Header("Random")]
    public bool useRandomMode;
    public MultiplayerModeData[] randomModes;
    
    [Header("GameMode Parameters")] 
    public bool displayPlayerScoreEvent;
    public bool ballCountAsScore;

    public bool useGoal;
    public bool useHoleIndicator;
    public float goalLifespan;
    public bool goalKillCountAsScore;
    public bool doesNotUseHole;
    public bool useGoldenGoal;
    public bool doNotDisplayPanels;
    public bool forceRoundPointDisplay;
    
    
    

    [Header("Bonus Parameters")]

    [Header("Stage")]
    public string[] stagesName;

    [Header("Player Respawn")]
    public bool playerCanRespawn;
    public float respawnDelay;
    public float invincibleDuration;
    public bool playerHasLives;
    public int playerMaxLives;

    [Header("Modifier")] 
    public bool usesModifiers;
    public bool showModifiers;
    public List<ModifierData> modifiers;

    [Header("Special Rules")]
    public List<ScriptableObject> specialRules;
    
    public List<ScriptableObject> specialRulesClient;

    [Header("Random Rules")]
    public float randomRuleMinTriggerTime;
    public float randomRuleMaxTriggerTime;
    public bool randomRuleWaitForBallDespawn;
    public float randomRuleTriggerChance;
    public List<ScriptableObject> randomRules;

    [Header("Random Events")]
    public List<ScriptableObject> randomEvents;
    
    [Header("Player Action Events")]
    public List<ScriptableObject> playerActionEvents;

    /// <summary>
    /// Reads the saved MaxScore preference rather than roundMaxScore; a missing key reads as 0. Any
    /// stored value below 6 is replaced by 15 and written back, so a saved 4 becomes 15.
    /// </summary>
    public int maxScore
    {
        get
        {
            int score = PlayerPrefs.GetInt("MaxScore");
            if (score < 6)
            {
                score = 15;
                PlayerPrefs.SetInt("MaxScore", 15);
            }

            // Single player always gets 15, whatever is stored. GameType.Instance must exist when
            // this getter runs.
            if (GameType.Instance.singlePlayer)
            {
                score = 15;
            }

            return score;
        }
    }

    public MultiplayerModeData TieBreakerMode
    {
        get {
            // With sameModeForTieBreaker set, the tie breaker replays this same asset and
            // _tieBreakerMode is ignored.
            if(sameModeForTieBreaker)
            {
                return this;
            }

            return _tieBreakerMode;
        }
    }

    public string GetRandomSceneName()
    {
        // Integer Random.Range excludes the upper bound, so every index it returns is valid; an
        // empty stagesName gives 0, and the indexing then throws.
        int index = UnityEngine.Random.Range(0, stagesName.Length);
        return stagesName[index];
    }

    public bool EndConditionHas(EndCondition condition)
    {
        return endCondition.Contains(condition);
    }

    public bool CompareMultiplayerType(MultiplayerType type)
    {
        return typeOfMultiplayerGame == type;
    }
    
    public bool ComparePointSytem(PointSystem system)
    {
        return roundPointSystem == system;
    }
    
    public bool CompareScoringSytem(ScoringSystem system)
    {
        return gameScoringSystem == system;
    }
}
