/*
 * Drives SoundPlayer and SoundManagerPoolParty through the FMOD Studio API in the test engine
 * host. The helpers read back an event's instances, playback state and parameter values, so each
 * assertion checks what FMOD holds rather than the players' own fields. The tests cover one-shots
 * with positions and parameters, muting via PlayerPrefs and game events, continuous sounds keyed
 * by path or GUID, the timer, and music driven by scene loads from a built main menu.
 */
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SoundTests
{
    public SoundTests()
    {
        EngineHost.Reset();
    }

    /// <summary>
    /// Returns every instance of the event that currently exists, in any playback state; an empty
    /// array means none exists.
    /// </summary>
    private static EventInstance[] Instances(string path)
    {
        RuntimeManager.GetEventDescription(path).getInstanceList(out var instances);
        return instances;
    }

    private static EventInstance[] Instances(FMOD.GUID guid)
    {
        RuntimeManager.GetEventDescription(guid).getInstanceList(out var instances);
        return instances;
    }

    /// <summary>
    /// Paused, starting or stopping instances all count as not playing.
    /// </summary>
    private static bool Playing(EventInstance instance)
    {
        instance.getPlaybackState(out var state);
        return state == PLAYBACK_STATE.PLAYING;
    }

    private static float Parameter(EventInstance instance, PARAMETER_ID id)
    {
        instance.getParameterByID(id, out float value);
        return value;
    }

    private static SoundPlayer Player(string name, bool isMusicPlayer = false)
    {
        var player = new GameObject(name).AddComponent<SoundPlayer>();
        player.isMusicPlayer = isMusicPlayer;
        return player;
    }

    [Fact]
    public void PlaySoundStartsAOneShotOfTheNamedEvent()
    {
        var player = Player("Kicker");
        player.transform.position = new Vector3(1f, 2f, 3f);
        var guid = new FMOD.GUID(System.Guid.NewGuid());
        var force = new PARAMETER_ID();
        var speed = new PARAMETER_ID();
        // Looks up both parameters on the Hit event by name and writes their ids into the refs.
        // Later PlaySound and UpdateContiniousSound calls use these ids to address the parameters.
        player.LinkEventWithParameter("event:/Test/Hit", "Force", ref force, "Speed", ref speed);
        RuntimeManager.GetEventDescription("event:/Test/Hit").getParameterDescriptionByName("Speed", out var speedDescription);
        Assert.NotEqual(force, speed);
        Assert.Equal(speedDescription.id, speed);

        player.PlaySound("event:/Test/Kick");
        player.PlaySound(guid);
        player.PlaySound("event:/Test/Splash", new Vector3(4f, 5f, 6f));
        // The flag picks between the two values: true writes 0.9 to Force and false writes 0.1.
        // Only the first call also sets Speed, to 7.
        player.PlaySound("event:/Test/Hit", ref force, true, 0.1f, 0.9f, ref speed, 7f);
        player.PlaySound("event:/Test/Hit", ref force, false, 0.1f, 0.9f);

        var kick = Assert.Single(Instances("event:/Test/Kick"));
        Assert.True(Playing(kick));
        kick.get3DAttributes(out var kickAt);
        // Without an explicit position the one-shot sits at the player's transform, z 3 here. The
        // Splash call uses the point it was given instead.
        Assert.Equal(3f, kickAt.position.z);
        Assert.True(Playing(Assert.Single(Instances(guid))));
        Instances("event:/Test/Splash")[0].get3DAttributes(out var splashAt);
        Assert.Equal(4f, splashAt.position.x);
        var hits = Instances("event:/Test/Hit");
        // Index 0 is taken to be the first Hit call, so the asserts rely on instances being listed
        // in creation order.
        Assert.Equal(0.9f, Parameter(hits[0], force));
        Assert.Equal(7f, Parameter(hits[0], speed));
        Assert.Equal(0.1f, Parameter(hits[1], force));
    }

    [Fact]
    public void NothingStartsWhileMuted()
    {
        // While SFXEnable is stored as 2, a newly created player starts muted, so its one-shot
        // never creates an instance. Storing 1 lets the later players start unmuted.
        PlayerPrefs.SetInt("SFXEnable", 2);
        Player("Muted").PlaySound("event:/Test/Muted");
        PlayerPrefs.SetInt("SFXEnable", 1);
        var player = Player("Effects");
        var music = Player("Music", isMusicPlayer: true);
        player.PlayContiniousSound("event:/Test/Engine");
        music.PlayContiniousSound("event:/Test/Theme", true);

        // The mute event stops the running Engine loop and blocks new one-shots and plain loops. A
        // continuous sound started with the flag set still starts, and the music player's theme
        // keeps playing.
        PoolPartyEvent.Trigger(PoolPartyEventTypes.MuteSfx);
        player.PlaySound("event:/Test/WhileMuted");
        player.PlayContiniousSound("event:/Test/LoopWhileMuted");
        player.PlayContiniousSound("event:/Test/MusicWhileMuted", true);

        Assert.Empty(Instances("event:/Test/Muted"));
        Assert.Empty(Instances("event:/Test/WhileMuted"));
        Assert.Empty(Instances("event:/Test/LoopWhileMuted"));
        Assert.True(player.IsContiniusSoundPlaying("event:/Test/MusicWhileMuted"));
        Assert.False(player.IsContiniusSoundPlaying("event:/Test/Engine"));
        Assert.True(music.IsContiniusSoundPlaying("event:/Test/Theme"));

        // Unmuting lets one-shots through again.
        PoolPartyEvent.Trigger(PoolPartyEventTypes.UnMuteSfx);
        player.PlaySound("event:/Test/WhileMuted");
        Assert.Single(Instances("event:/Test/WhileMuted"));
    }

    [Fact]
    public void ContinuousSoundStartsOnceRestartsAndStops()
    {
        var player = Player("Roller");
        var guid = new FMOD.GUID(System.Guid.NewGuid());
        var pitch = new PARAMETER_ID();
        player.LinkEventWithParameter("event:/Test/Roll", "Pitch", ref pitch);

        // Starting the same path again while it runs adds no second instance.
        player.PlayContiniousSound("event:/Test/Roll");
        player.PlayContiniousSound("event:/Test/Roll");
        Assert.Single(Instances("event:/Test/Roll"));
        player.UpdateContiniousSound("event:/Test/Roll", ref pitch, 0.5f);
        Assert.Equal(0.5f, Parameter(Instances("event:/Test/Roll")[0], pitch));

        // Stop keeps the instance, so restarting reuses it and there is still only one. The
        // no-fadeout stop releases it, leaving none.
        player.StopContiniousSound("event:/Test/Roll");
        Assert.False(player.IsContiniusSoundPlaying("event:/Test/Roll"));
        player.PlayContiniousSound("event:/Test/Roll");
        Assert.True(player.IsContiniusSoundPlaying("event:/Test/Roll"));
        Assert.Single(Instances("event:/Test/Roll"));

        player.StopContiniousSoundNoFadeout("event:/Test/Roll");
        Assert.False(player.IsContiniusSoundPlaying("event:/Test/Roll"));
        Assert.Empty(Instances("event:/Test/Roll"));

        // StopAllContiniousSounds stops sounds keyed by GUID as well as those keyed by path.
        player.PlayContiniousSound(guid);
        player.PlayContiniousSound("event:/Test/Wind");
        player.StopAllContiniousSounds();
        Assert.False(Playing(Instances(guid)[0]));
        Assert.False(player.IsContiniusSoundPlaying("event:/Test/Wind"));
    }

    [Fact]
    public void TimerPausesAndTheMainPlayerIsTheInstance()
    {
        var gameObject = new GameObject("Main");
        // isMain is set before the object activates, so it is already true when the player
        // registers as Instance. The player created afterwards does not replace it.
        gameObject.SetActive(false);
        var main = gameObject.AddComponent<SoundPlayer>();
        main.isMain = true;
        gameObject.SetActive(true);
        Player("Other");
        Assert.Same(main, SoundPlayer.Instance);

        // PauseTimer pauses and resumes the same timer instance rather than stopping it.
        main.PlayTimer("event:/Test/Timer");
        main.PauseTimer(true);
        Instances("event:/Test/Timer")[0].getPaused(out bool paused);
        Assert.True(paused);
        main.PauseTimer(false);
        Instances("event:/Test/Timer")[0].getPaused(out paused);
        Assert.False(paused);
    }

    // The music, through the main-menu scene that the start builds.
    private static SoundManagerPoolParty StartMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
        MainMenuScene.Build();
        EngineHost.Frame(1f / 60f);
        return SoundManagerPoolParty.Instance;
    }

    private static bool TitlePlays(SoundManagerPoolParty manager)
    {
        return manager.soundPlayer.IsContiniusSoundPlaying(manager.titleScreenEvent.ToString());
    }

    private static bool GameLoopPlays(SoundManagerPoolParty manager)
    {
        return manager.soundPlayer.IsContiniusSoundPlaying(manager.gameLoopEvent.ToString());
    }

    [Fact]
    public void MusicFollowsTheSceneAndItsSwitches()
    {
        var manager = StartMainMenu();
        Assert.True(TitlePlays(manager));
        Assert.False(GameLoopPlays(manager));

        // Loading a gameplay scene switches the music to the game loop, and loading a menu scene
        // switches it back to the title.
        SceneManager.LoadScene("Beach_01");
        Assert.False(TitlePlays(manager));
        Assert.True(GameLoopPlays(manager));
        SceneManager.LoadScene("GameModeSelection");
        Assert.True(TitlePlays(manager));

        // MuteMusic stops both tracks and stores 2 under MusicEnable. ToggleMusic restarts the
        // current scene's track and stores 1.
        manager.MuteMusic(true);
        Assert.False(TitlePlays(manager));
        Assert.False(GameLoopPlays(manager));
        Assert.Equal(2, PlayerPrefs.GetInt("MusicEnable"));
        manager.ToggleMusic();
        Assert.True(TitlePlays(manager));
        Assert.Equal(1, PlayerPrefs.GetInt("MusicEnable"));

        // F8 toggles the music on the frame it is pressed. The extra frame with no new press shows
        // the music stays off until the next press.
        EngineHost.PressKey(KeyCode.F8);
        EngineHost.Frame(1f / 60f);
        Assert.False(TitlePlays(manager));
        EngineHost.Frame(1f / 60f);
        Assert.False(TitlePlays(manager));
        EngineHost.PressKey(KeyCode.F8);
        EngineHost.Frame(1f / 60f);
        Assert.True(TitlePlays(manager));
    }

    [Fact]
    public void StoredMuteKeepsANewManagerSilent()
    {
        // The stored 2 is already in place when the manager starts, so neither track plays, even
        // after a scene change.
        PlayerPrefs.SetInt("MusicEnable", 2);
        var manager = StartMainMenu();
        SceneManager.LoadScene("Beach_01");

        Assert.False(TitlePlays(manager));
        Assert.False(GameLoopPlays(manager));
    }

    [Fact]
    public void GameEventsAndHoverReachTheAudioEngine()
    {
        var manager = StartMainMenu();

        // SetGlobalParameter writes straight to the studio system. The LevelStart event sets Game
        // State to 0 and MaxScoreReached sets it to 8.
        manager.SetGlobalParameter("Game State", 3f);
        RuntimeManager.StudioSystem.getParameterByName("Game State", out float state);
        Assert.Equal(3f, state);
        PoolPartyClientEvent.Trigger(PoolPartyEventTypes.LevelStart);
        RuntimeManager.StudioSystem.getParameterByName("Game State", out state);
        Assert.Equal(0f, state);
        PoolPartyClientEvent.Trigger(PoolPartyEventTypes.MaxScoreReached);
        RuntimeManager.StudioSystem.getParameterByName("Game State", out state);
        Assert.Equal(8f, state);

        // Hovering plays the hover event by its GUID, leaving exactly one playing instance.
        manager.PlayOnHover();
        Assert.True(Playing(Assert.Single(Instances(manager.onHoverEvent.Guid))));
    }
}
