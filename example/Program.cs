using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: loads the main menu, runs a few frames, loads a level, runs a few frames, quits.
/// What the scripts log is the output.
/// </summary>
public static class Program
{
    private const float FrameTime = 1f / 60f;

    public static void Main()
    {
        SceneManager.LoadScene("MainMenu");
        MainMenuScene.Build();
        RunFrames(5);

        var levelData = ScriptableObject.CreateInstance<LevelData>();
        levelData.terrainType = TerrainType.Rubber;
        EngineHost.AddResource("Beach_01_Data", levelData);
        SceneManager.LoadScene("Beach_01");
        new GameObject("LevelDataHolder").AddComponent<LevelDataHolder>();
        RunFrames(5);

        EngineHost.Quit();
    }

    private static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            EngineHost.Frame(FrameTime);
        }
    }
}
