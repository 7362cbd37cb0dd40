/*
 * Gathers shared game settings in one asset made from the editor: collision layers, stun
 * threshold, camera shake and zoom values, team and speed-tier colors and materials, skins, pool
 * prefabs and addressable ball pools, effects, music, UI prefabs, player and team setups,
 * speed-trail and speed-wave visuals, and FMOD sound events. It holds no logic. A game mode asset
 * can supply a replacement instance, which GameType serves in place of the original.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using FMODUnity;

[CreateAssetMenu(fileName = "GameGeneralData", menuName = "PoolParty/Game/GameGeneral_Data")]
public class GameGeneralData : ScriptableObject
{
    public LayerMask                    ballLayer;
    public LayerMask                    wallLayer;
    public LayerMask                    invisibleWallLayer;

    public float                        minimumVelToBeStun;

    [Header("Respawn 'Ent'")]
    public bool                         respawnWithTube = false;

    [Header("Camera Parameters")]
    public float                        shakeOnKillDuration;
    public float                        shakeOnKillAmplitude;
    public float                        shakeOnKillFrequency;

    public float                        shakeOnStunDuration;
    public float                        shakeOnStunAmplitude;
    public float                        shakeOnStunFrequency;

    public float                        zoomFOV;
    public float                        zoomtransitionDuration;
    public float                        zoomDuration;

    [Header("Colors")]
    public Color                        redTeamColor;
    public Color                        blueTeamColor;

    /// <summary>
    /// The four speed materials and the four colors below follow the none, regular, high and
    /// devastating tiers in that order.
    /// </summary>
    public Material                     noneSpeedMaterial;
    public Material                     regularSpeedMaterial;
    public Material                     highSpeedMaterial;
    public Material                     devastatingSpeedMaterial;

    public Color                        none;
    public Color                        regular;
    public Color                        high;
    public Color                        devestating;

    [Header("Skins")]
    public List<PlayerSetupData>        skins;

    [Header("Pools")]
    public GameObject[]                 pools;
    /// <summary>
    /// These are addressable references, loaded through the Addressables system, unlike the direct
    /// prefab references in pools.
    /// </summary>
    [Header("Pools")]
    public AssetReferenceGameObject[]                 ballPools;

    [Header("Fx")]
    public GameObject                   spawnFx;
    public GameObject                   forceFieldImpactFx;
    public GameObject                   lightningStrike;
    public GameObject                   staticZap;

    [Header("Music")]
    public AudioClip                    mainTrack;

    [Header("UI Elements")]
    public GameObject                   lifePrefab;
    public GameObject                   roundPointPrefab;
    public GameObject                   scoreBoardPointPrefab;

    public GameObject                   modifiersPrefab;

    public GameObject                   playerLivePanelPrefab;

    public Sprite                       scoreBoardDot;
    public Sprite                       scoreBoardSpecial;

    public Color                        pointOffColor;
    public Color                        pointOnColor;

    [Header("Player Setup Data")]
    public PlayerSetupData[]        playerSetupDatas;
    public TeamSetupData[]          teamSetupDatas;

    /// <summary>
    /// The speed-trail and speed-wave settings are separate lists, and nothing here ties their
    /// lengths together, so matching counts must be kept by hand.
    /// </summary>
    [Header("Speed Trail Colors")]
    public List<Color>              speedTrailColors;

    [Header("Speed Wave Colors")]
    [ColorUsage(true, true)]
    public List<Color>              speedWaveColors;
    public List<float>              speedWaveScrollSpeeds;
    public List<Mesh>               speedWaveMeshes;
    [ColorUsage(true, true)]
    public List<Color>              speedWaveEmission;

    [Header("Sound")]
    [EventRef]
    public string hawaiianStartSoundEvent = "";
    [EventRef]
    public string japaneseStartSoundEvent = "";

    [EventRef]
    public string normalEndSoundEvent = "";
    [EventRef]
    public string japaneseEndSoundEvent = "";
}
