/*
 * Describes one game mode as an asset: display text, optional replacement general and physics
 * data, available balls and pool presets. Equality and hashing use displayName alone, so two
 * assets with the same display name count as equal in lists and dictionaries.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameModeData", menuName = "PoolParty/Game/GameMode_Data")]
public class GameModeData : ScriptableObject
{
    public GamePreset           type;
    public Sprite               illustration;
    public string               displayName;
    public string               gameModeDescription;

    [Header("GameGeneralData")]
    public bool                 useSpecialGeneralData;
    public GameGeneralData      specialGameGeneralData;
    [Header("GamePhysicsData")]
    public bool                 useSpecialPhysicData;
    public GamePhysicData       specialPhysicData;
    
    [Header("Pool Presets")]
    public GameObject[]         ballAvailable;

    public bool                 usePoolPresets;
    public PoolPresetData[]     poolPresets;

    public override bool Equals(object other)
    {
        if(other == null) {
            return false; 
        }

        if(!(other is GameModeData)) {
            return false;
        }

        GameModeData gameModeDataToCompare = other as GameModeData;
        return this.displayName.Equals(gameModeDataToCompare.displayName); 
    }

   public override int GetHashCode()
   {
        return displayName.GetHashCode();
    }

}
