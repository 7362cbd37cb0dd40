/*
 * Singleton that supplies the current level's LevelData and, when initialized, passes the level's
 * terrain type to FMOD. If the inspector field is set, that asset is used. Otherwise the asset is
 * loaded once from Resources by a derived name and cached in the same field.
 */
using System.IO;
using FMODUnity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public class LevelDataHolder : SingletonMB<LevelDataHolder>
{
    [SerializeField] private LevelData data;
    [SerializeField] private bool loadDataFromOther;
    [SerializeField] private string dataSourceFile;

    protected override void Initialize()
    {
        GetLevelData();
        // The enum's underlying number is sent as the value of the FMOD global parameter.
        RuntimeManager.StudioSystem.setParameterByName("terrainLayer", (float) data.terrainType);
    }


    /// <summary>
    /// The first call with no assigned asset builds a name and loads it, and later calls return the
    /// cached asset. Scene "Arena" gives "Arena_Data", and dataSourceFile "Beach" gives
    /// "Beach_Data". An asset of another type fails the cast.
    /// </summary>
    public LevelData GetLevelData()
    {
        if (data == null)
        {
            string filename = dataSourceFile;
            if (filename == null || filename == "")
            {
                filename = SceneManager.GetActiveScene().name + "_Data";
            }
            else
            {
                if (!filename.EndsWith("_Data"))
                    filename += "_Data";
            }

            data = (LevelData) LoadPrefabFromFile(filename);
        }

        return data;
    }

    private Object LoadPrefabFromFile(string filename)
    {
        Object loadedObject = Resources.Load(filename);
        if (loadedObject == null)
        {
            throw new FileNotFoundException(
                "...no file found - please check the configuration : " + filename);
        }

        return loadedObject;
    }
}
