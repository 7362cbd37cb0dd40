/*
 * Exercises scene-bound components in the test engine host. The level data holder loads a
 * LevelData resource and pushes its terrain into an FMOD global parameter. The tests also cover
 * the player state machine, a rule presentation that removes itself after its timers, name lookup
 * of animation steps, the modifier inventory and physics scaling. The Level helper registers the
 * data before any holder exists, because the holder looks it up as soon as it wakes.
 */
using System.IO;
using BrunoMikoski.AnimationSequencer;
using FMODUnity;
using MoreMountains.CorgiEngine;
using PoolParty.Modifiers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests
{
    public SceneTests()
    {
        EngineHost.Reset();
    }

    private static LevelData Level(string resourcePath, TerrainType terrain)
    {
        var data = ScriptableObject.CreateInstance<LevelData>();
        data.terrainType = terrain;
        EngineHost.AddResource(resourcePath, data);
        return data;
    }

    [Fact]
    public void LevelDataHolderWakesWithTheScenesDataAndSetsTheTerrain()
    {
        // The parameter is zeroed first, so the value read back is the one the holder wrote.
        RuntimeManager.StudioSystem.setParameterByName("terrainLayer", 0f);
        var data = Level("Beach_01_Data", TerrainType.Rubber);
        SceneManager.LoadScene("Beach_01");

        // The object is active when the holder is added, so it loads the scene name with _Data
        // appended and applies the terrain inside AddComponent.
        var holder = new GameObject("LevelDataHolder").AddComponent<LevelDataHolder>();

        Assert.Same(data, holder.GetLevelData());
        RuntimeManager.StudioSystem.getParameterByName("terrainLayer", out float terrainLayer);
        Assert.Equal((float)TerrainType.Rubber, terrainLayer);
    }

    [Fact]
    public void LevelDataHolderLoadsTheFileItNames()
    {
        var data = Level("Japan_02_Data", TerrainType.Grass);
        SceneManager.LoadScene("Beach_01");
        var gameObject = new GameObject("LevelDataHolder");
        gameObject.SetActive(false);
        var holder = gameObject.AddComponent<LevelDataHolder>();
        // Set while the object is still inactive, before the holder wakes, so the holder looks up
        // Japan_02_Data instead of the data for the loaded Beach_01 scene.
        EngineHost.SetField(holder, "dataSourceFile", "Japan_02");

        gameObject.SetActive(true);

        Assert.Same(data, holder.GetLevelData());
    }

    [Fact]
    public void LevelDataHolderWithoutItsDataNamesTheMissingFile()
    {
        SceneManager.LoadScene("Nowhere");

        // No resource is registered for this scene, so the exception comes out of AddComponent
        // itself. Its message names the resource the holder looked for.
        var error = Assert.Throws<FileNotFoundException>(() => new GameObject("LevelDataHolder").AddComponent<LevelDataHolder>());
        Assert.Contains("Nowhere_Data", error.Message);
    }

    [Fact]
    public void PlayerStateMachineChangesAndResetsToStanding()
    {
        var manager = new PlayerStateManager(new GameObject("Player"));
        Assert.Equal(PlayerState.Standing, manager.GetStateMachine().CurrentState);

        // ChangeState updates both the machine and debugState, and Reset returns debugState to
        // Standing.
        manager.ChangeState(PlayerState.Rolling);
        Assert.Equal(PlayerState.Rolling, manager.GetStateMachine().CurrentState);
        Assert.Equal(PlayerState.Rolling, manager.debugState);

        manager.Reset();
        Assert.Equal(PlayerState.Standing, manager.debugState);
    }

    [Fact]
    public void RulePresentationGoesAfterItsDisplayAndKillTimes()
    {
        var presentation = new GameObject("RulePresentation").AddComponent<RandomRulePresentation>();
        presentation.displayTime = 1f;
        presentation.killTime = 0.5f;
        presentation.StartCoroutine(presentation.DisplayCoroutine());

        // Display time plus kill time is 1.5 s. After twelve 0.1 s frames (1.2 s) the object still
        // exists; after four more (1.6 s) it has been destroyed. The == null check relies on
        // Unity's equality for destroyed objects.
        for (int i = 0; i < 12; i++)
        {
            EngineHost.Frame(0.1f);
        }
        Assert.True(presentation.gameObject != null);
        for (int i = 0; i < 4; i++)
        {
            EngineHost.Frame(0.1f);
        }
        Assert.True(presentation.gameObject == null);
    }

    /// <summary>
    /// An empty concrete step type, so the generic lookup has a type to match against.
    /// </summary>
    private class FadeStep : AnimationStepBase
    {
    }

    [Fact]
    public void AnimationStepIsFoundByName()
    {
        var controller = new GameObject("Sequence").AddComponent<PPAnimationSequenceController>();
        var outro = new FadeStep { name = "Outro" };
        EngineHost.SetField(controller, "animationSteps", new AnimationStepBase[] { new FadeStep { name = "Intro" }, outro });

        // The lookup matches by name and returns the step as the requested type. A name with no
        // step gives false and a null out value.
        Assert.True(controller.TryGetStepWithName("Outro", out FadeStep found));
        Assert.Same(outro, found);
        Assert.False(controller.TryGetStepWithName("Missing", out FadeStep missing));
        Assert.Null(missing);
    }

    [Fact]
    public void ModifierCatalogueAndPhysicsScaling()
    {
        new GameObject("ModifierDataInventory").AddComponent<ModifierDataInventory>();
        var spike = ScriptableObject.CreateInstance<SpikeModifierData>();
        ModifierDataInventory.Instance.ModifiersPerType[ModifierDataType.Spike] = spike;

        Assert.Same(spike, ModifierDataInventory.Instance.ModifiersPerType[ModifierDataType.Spike]);
        Assert.Equal(typeof(ModifierData), ModifierDataInventory.Instance.ModifiersPerType[ModifierDataType.Spike].GetModifierType());

        var physics = ScriptableObject.CreateInstance<GamePhysicData>();
        // With devestatingVelocity at 40, a wall collision at 20 scales to the same 50 as a ball
        // collision at 40, and a ball speed of 40 scales to 100.
        physics.devestatingVelocity = 40f;
        Assert.Equal(50f, physics.GetCollisionWithBallScaled(40f));
        Assert.Equal(50f, physics.GetCollisionWithWallScaled(20f));
        Assert.Equal(100f, physics.GetBallSpeedScaled(40f));
    }
}
