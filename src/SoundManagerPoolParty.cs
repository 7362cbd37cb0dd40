/*
 * Singleton that switches background music between a title track and a game-loop track as scenes
 * change, and maps client game events to the FMOD global parameter "Game State". Playback goes
 * through a SoundPlayer. The three menu scene names select title music, and any other scene
 * selects game-loop music. A music mute flag is saved under "MusicEnable" in PlayerPrefs as 2 for
 * muted and 1 for playing.
 */
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;
using FMODUnity;

public class SoundManagerPoolParty : SingletonMB<SoundManagerPoolParty>, MMEventListener<PoolPartyClientEvent>
{
    [SerializeField]
    public SoundPlayer soundPlayer;

    public EventReference titleScreenEvent;
    public EventReference gameLoopEvent;
    public EventReference onHoverEvent;

    [SerializeField]
    private bool muteMusic = false;

    [SerializeField]
    private bool muteSFX = false;

    void Start()
    {
        SceneManager.activeSceneChanged += OnSceneChanged;
        // activeSceneChanged fires only on later changes, so the current scene is applied by hand
        // once at startup.
        OnSceneChanged(SceneManager.GetActiveScene(), SceneManager.GetActiveScene());

        // A missing key reads as 0, which leaves music on, just like 1.
        if (PlayerPrefs.GetInt("MusicEnable") == 2)
        {
            MuteMusic(true);
        }
    }

    private void OnSceneChanged(Scene previousScene, Scene newScene)
    {
        if ((newScene.name.Equals("GameModeSelection") || newScene.name.Equals("MainMenu") || newScene.name.Equals("DemoHeroFest")))
        {
            // Stopping the other track first keeps only one music track playing at a time.
            StopGameLoopScreen();
            PlayTitleScreen();
        }
        else
        {
            StopTitleScreen();
            PlayGameLoopScreen();
        }
    }

    public void PlayTitleScreen()
    {
        // Only the play methods check the mute flag; the stop methods always run.
        if (muteMusic)
            return;
        // Passing true marks this as music, so the SoundPlayer's SFX mute does not block it.
        soundPlayer.PlayContiniousSound(titleScreenEvent, true);
    }

    public void PlayOnHover()
    {
        soundPlayer.PlaySound(onHoverEvent.Guid);
    }

    public void StopTitleScreen()
    {
        // The key is the EventReference string, the same one PlayContiniousSound(EventReference)
        // stores under. The no-fadeout stop also releases and forgets the instance, so the next
        // play creates a fresh one.
        soundPlayer.StopContiniousSoundNoFadeout(titleScreenEvent.ToString());
    }

    public void PlayGameLoopScreen()
    {
        if (muteMusic)
            return;
        soundPlayer.PlayContiniousSound(gameLoopEvent, true);
    }

    public void StopGameLoopScreen()
    {
        soundPlayer.StopContiniousSoundNoFadeout(gameLoopEvent.ToString());
    }

    public void SetGlobalParameter(string name, float value)
    {
        RuntimeManager.StudioSystem.setParameterByName(name, value);
    }

    public void MuteMusic(bool mute)
    {
        muteMusic = mute;

        if (mute)
        {
            StopTitleScreen();
            StopGameLoopScreen();
        }
        else
        {
            var activeScene = SceneManager.GetActiveScene().name;

            if (activeScene.Equals("GameModeSelection") || activeScene.Equals("MainMenu") || activeScene.Equals("DemoHeroFest"))
            {
                StopGameLoopScreen();
                PlayTitleScreen();
            }
            else
            {
                StopTitleScreen();
                PlayGameLoopScreen();
            }
        }

        // The choice is saved on every call, including calls from Mute, ActivateMusic and
        // ToggleMusic.
        PlayerPrefs.SetInt("MusicEnable", mute ? 2 : 1);
    }


    public void ToggleMusic()
    {
        MuteMusic(!muteMusic);
    }

    [ContextMenu("MUTE")]
    public void Mute()
    {
        MuteMusic(true);
    }

    [ContextMenu("Play")]
    public void ActivateMusic()
    {
        MuteMusic(false);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.F8))
        {
            // The F8 toggle flips the flag without writing PlayerPrefs, unlike MuteMusic, so it is
            // not remembered on the next launch.
            muteMusic = !muteMusic;

            if (muteMusic)
            {
                StopTitleScreen();
                StopGameLoopScreen();
            }
            else
            {
                // Reuses the scene handler to pick and start the right track for the current
                // scene.
                OnSceneChanged(SceneManager.GetActiveScene(), SceneManager.GetActiveScene());
            }
        }
    }


    protected void OnDisable()
    {
        this.MMEventStopListening<PoolPartyClientEvent>();
    }

    protected virtual void OnEnable()
    {
        // Events are received only while the component is enabled.
        this.MMEventStartListening<PoolPartyClientEvent>();
    }

    public void OnMMEvent(PoolPartyClientEvent poolPartyEvent)
    {
        switch (poolPartyEvent.EventType)
        {
            case PoolPartyEventTypes.LevelStart:
                // Sets the global parameter for level start and for max score reached; other event
                // types leave it unchanged.
                RuntimeManager.StudioSystem.setParameterByName("Game State", 0);
                break;
            case PoolPartyEventTypes.MaxScoreReached:
                RuntimeManager.StudioSystem.setParameterByName("Game State", 8);
                break;
            default:
                break;
        }
    }
}
