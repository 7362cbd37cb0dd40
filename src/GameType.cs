/*
 * Holds the session's chosen game mode plus its general and physics data, and serves them through
 * properties that switch to the tutorial mode while playTutorial is set. InitializeGameModeData
 * reads the saved tutorial state, applies the mode and, for random sessions, fills currentPool and
 * picks a first mode. InitializeGameScene then lists the scene names that GetSceneName hands out
 * without repeats. GetNextVoteOptions builds three vote choices from currentPool and randomModes.
 * Events from the PoolParty event bus update the tutorial and description flags as a match goes
 * on.
 */
using System.Collections.Generic;
using UnityEngine;
using BrunoMikoski.AnimationSequencer;
using System.Linq;
using MoreMountains.Tools;
using System;

public class GameType : SingletonMB<GameType>, MMEventListener<PoolPartyEvent>
{
    public BotLevel                     botLevel = BotLevel.Medium;

    [SerializeField]
    public GameGeneralData              _originalGameGeneralData;
    [SerializeField]
    public GamePhysicData               _originalGamePhysicData;

    public MultiplayerModeData          originalGameModeData;
    public bool                         singlePlayer = false;

    [SerializeField]
    private GameModeData                _modeData;
    [SerializeField]
    private MultiplayerModeData         _gameModeData;
    [SerializeField]
    private GameGeneralData             _gameGeneralData;
    [SerializeField]
    private GamePhysicData              _gamePhysicData;
    public bool                         isRandom = false;

    public MultiplayerModeData[]        randomModes;
    [SerializeField]
    public List<MultiplayerModeData>   currentPool;
    public List<MultiplayerModeData>   firstVotePool;

    /// <summary>
    /// While playTutorial is set, the getter returns the tutorial mode. The setter still writes
    /// _modeData, so the stored mode comes back once the flag clears.
    /// </summary>
    public GameModeData                 modeData
    {
        get
        {
            if (playTutorial)
                return tutorialGameMode;

            return _modeData;
        }
        set
        {
            _modeData = value;
        }
    }
    public MultiplayerModeData          gameModeData
    {
        get
        {
            if (playTutorial)
                return tutorialGameMode;

            return _gameModeData;
        }
        set
        {
            _gameModeData = value;
            _modeData = value;
        }
    }

    /// <summary>
    /// The tutorial is checked first, then a null override falls back to the original asset. In the
    /// tutorial this returns the tutorial mode's special data without checking its use flag or
    /// whether it is null; gamePhysicData below uses the same order.
    /// </summary>
    public GameGeneralData              gameGeneralData
    {
        get
        {
            if (playTutorial)
                return tutorialGameMode.specialGameGeneralData;

            if (_gameGeneralData == null)
                return _originalGameGeneralData;

            return _gameGeneralData;
        }
        set
        {
            _gameGeneralData = value;
        }
    }
    public GamePhysicData               gamePhysicData
    {
        get
        {
            if (playTutorial)
                return tutorialGameMode.specialPhysicData;

            if (_gamePhysicData == null)
                return _originalGamePhysicData;

            return _gamePhysicData;
        }
        set
        {
            _gamePhysicData = value;
        }
    }

    /// <summary>
    /// playTutorial is settled from PlayerPrefs before the mode is applied, because the pool
    /// removals below depend on it. A missing key reads as 0 and turns the tutorial on, a stored 2
    /// turns it off, and any other value leaves the flag as it was.
    /// </summary>
    public void InitializeGameModeData(MultiplayerModeData gameModeData)
    {

        originalGameModeData = gameModeData;
        showGameModeDescription = true;


        int tutorialState = PlayerPrefs.GetInt("PlayTutorial");
        if (tutorialState == 2)
        {
            playTutorial = false;
        }
        else if(tutorialState == 1 || tutorialState == 0)
        {
            playTutorial = true;
        }

        SetMutliplayerGameModeData(gameModeData);

        if (gameModeData.useRandomMode)
        {
            isRandom = true;
            randomModes = gameModeData.randomModes;

            currentPool = new List<MultiplayerModeData>();
            currentPool.AddRange(randomModes);

            // A fixed first mode becomes the active mode. Outside the tutorial it is also removed
            // from currentPool, so later draws from that pool skip it.
            if (gameModeData._firstGameMode != null) 
            {
                SetMutliplayerGameModeData(gameModeData._firstGameMode);
                if (!playTutorial)
                    currentPool.Remove(gameModeData._firstGameMode); 
            }
            else
            {
                // The integer Range excludes its upper bound, so the result is a valid index; an
                // empty randomModes array makes this indexing throw.
                int result = UnityEngine.Random.Range(0, currentPool.Count);
                SetMutliplayerGameModeData(currentPool[result]);
                if (!playTutorial)
                    currentPool.RemoveAt(result);
            }
        }
        else
        {
            isRandom = false;
        }
    }

    public List<string> availableSceneName;

    /// <summary>
    /// Shuffles this mode's stage names and returns the first one still in availableSceneName,
    /// removing it so later calls get other stages. If none is left, a random session defers to the
    /// mode's own pick. Otherwise the list is refilled with this mode's stages and shuffled again.
    /// An empty stage list gives an empty string.
    /// </summary>
    public string GetSceneName(MultiplayerModeData  gameModeData)
    {
        System.Random rnd = new System.Random();

        foreach(string name in gameModeData.stagesName.OrderBy(x => rnd.Next()).ToList())
        {
            if(availableSceneName.Contains(name))
            {
                availableSceneName.Remove(name);
                return name;
            }
        }

        if(isRandom)
        {
            return gameModeData.GetRandomSceneName();
        }
        else
        {
            availableSceneName.AddRange(gameModeData.stagesName);
            rnd = new System.Random();
            foreach (string name in gameModeData.stagesName.OrderBy(x => rnd.Next()).ToList())
            {
                if(availableSceneName.Contains(name))
                {
                    availableSceneName.Remove(name);
                    return name;
                }
            }
        }
        return "";
    }

    /// <summary>
    /// Must run after InitializeGameModeData, since it reads isRandom, randomModes and
    /// gameModeData. Random sessions merge every mode's stages without duplicates, so stages A, B
    /// and B, C give A, B, C.
    /// </summary>
    public void InitializeGameScene()
    {
        availableSceneName = new List<string>();

        if (isRandom)
        {
            for(int i = 0; i < randomModes.Length; i++)
            {
                foreach(string name in randomModes[i].stagesName)
                {
                    if(!availableSceneName.Contains(name))
                    {
                        availableSceneName.Add(name);
                    }
                }
            }
        }
        else
        {
            availableSceneName.AddRange(gameModeData.stagesName);
        }
    }

    public void SetMutliplayerGameModeData(MultiplayerModeData gameModeData)
    {
        this.gameModeData = gameModeData;
        SetGameModeData(gameModeData);
    }

    /// <summary>
    /// Each replacement is used only when its flag is on and its asset is set. Otherwise the
    /// original asset is restored, so an earlier mode's overrides do not carry over. The mode is
    /// also recorded in lastPlayedMode, which the vote helpers read.
    /// </summary>
    public void SetGameModeData(GameModeData gameModeData)
    {
        if (gameModeData.useSpecialGeneralData && gameModeData.specialGameGeneralData != null) {
            this.gameGeneralData = gameModeData.specialGameGeneralData;
        } else {
            this.gameGeneralData = _originalGameGeneralData;
        } 

        if (gameModeData.useSpecialPhysicData && gameModeData.specialPhysicData != null) {
            this.gamePhysicData = gameModeData.specialPhysicData;
        } else {
            this.gamePhysicData = _originalGamePhysicData;
        }

        lastPlayedMode = gameModeData;

    }

    private GameModeData                lastPlayedMode;

    /// <summary>
    /// In the tutorial the fixed firstVotePool is returned unchanged. A full currentPool yields
    /// three picks from it; otherwise two come from currentPool and the third from the whole
    /// randomModes array, so an earlier played mode can appear again. An entry is null when a
    /// helper finds nothing left to pick.
    /// </summary>
    public List<MultiplayerModeData>    GetNextVoteOptions()
    {
        if (gameModeData.multiplayerGameMode == MultiplayerGameMode.Tutorial)
        {
            return firstVotePool;
        }

        List<MultiplayerModeData> selection = new List<MultiplayerModeData>();

        if(currentPool.Count == randomModes.Length)
        {
            for(int i = 0; i < 3; i++)
            {
                selection.Add(GetRandomFromCurrentPool(selection));
            }
        }
        else
        {
            for (int i = 0; i < 2; i++)
            {
                selection.Add(GetRandomFromCurrentPool(selection));
            }

            selection.Add(GetRandomFromRandomPool(selection));
        }

        return selection;
    }

    /// <summary>
    /// With fewer than two entries, it takes the remaining entry unless that entry is
    /// lastPlayedMode, then refills the pool from randomModes; an empty pool makes currentPool[0]
    /// throw. Otherwise it returns null when every entry is already in the selection, and retries
    /// random indices until it finds one not yet chosen.
    /// </summary>
    public MultiplayerModeData          GetRandomFromCurrentPool(List<MultiplayerModeData> selection)
    {
        MultiplayerModeData selected = null;

        if (currentPool.Count < 2)
        {
            if(currentPool[0] != null && currentPool[0] != lastPlayedMode)
                selected = currentPool[0];

            currentPool.Clear();
            currentPool.AddRange(randomModes);

            return selected; 
        }

        if (currentPool.All(selection.Contains))
            return null;

        int result = UnityEngine.Random.Range(0, currentPool.Count);

        if(selection.Contains(currentPool[result]))
        {
            return GetRandomFromCurrentPool(selection);
        }

        return currentPool[result];
    }

    /// <summary>
    /// The up-front check returns null when no non-null, unselected mode other than lastPlayedMode
    /// exists, which stops the random retries below from recursing without end.
    /// </summary>
    public MultiplayerModeData          GetRandomFromRandomPool(List<MultiplayerModeData> selection)
    {
        if (!randomModes.Any(mode => mode != null && mode != lastPlayedMode && !selection.Contains(mode)))
            return null;

        int result = UnityEngine.Random.Range(0, randomModes.Length);

        if (randomModes[result] != null && randomModes[result] != lastPlayedMode && !selection.Contains(randomModes[result]))
        {
            return randomModes[result];
        }

        return GetRandomFromRandomPool(selection);
    }

    public bool                         showGameModeDescription;

    public bool                         playTutorial = false;
    public MultiplayerModeData          tutorialGameMode;

    /// <summary>
    /// In a random session the tutorial flag survives ScoreCalculated, and only ShowVote clears it,
    /// so the tutorial mode keeps being served until the vote.
    /// </summary>
    public void OnMMEvent(PoolPartyEvent poolPartyEvent)
    {
        switch (poolPartyEvent.EventType)
        {
            case PoolPartyEventTypes.UIStartGame:
                if (gameModeData.gameMode != GameMode.Tutorial && !isRandom)
                {
                    showGameModeDescription = false;
                }
                break;
            case PoolPartyEventTypes.ShowVote:
                if (playTutorial)
                {
                    playTutorial = false;
                }
                break;
            case PoolPartyEventTypes.ScoreCalculated:
                if (playTutorial && !isRandom)
                {
                    playTutorial = false;
                }
                break;
            case PoolPartyEventTypes.MaxScoreReached:
                showGameModeDescription = true;
                break;
            default:
                break;
        }
    }

    protected virtual void OnEnable()
    {
        EventRegister.MMEventStartListening<PoolPartyEvent>(this);
    }

    protected virtual void OnDisable()
    {
        EventRegister.MMEventStopListening<PoolPartyEvent>(this);
    }
}
