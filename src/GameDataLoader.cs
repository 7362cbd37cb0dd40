/*
 * Loads game configuration assets through Addressables as soon as the object wakes. The results go
 * into public fields and into the referenced GameType and GameModeInventory objects. LoadAssets
 * starts every load at once, and each result lands in its own Completed callback, in whatever
 * order the loads finish. Eight callbacks, one per playable mode, call OnLoaded, which counts them
 * in the shared count field and fills the mode inventory and first vote pool only when the eighth
 * arrives. Every other field becomes usable once its own callback has run, and nothing here
 * announces that.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.Video;

public class GameDataLoader : SingletonMB<GameDataLoader>
{
    /// <summary>
    /// Each AssetReference is paired with the public field its callback fills; that field stays
    /// unset until the load completes.
    /// </summary>
    [SerializeField] private AssetReference _ffaDifficulty;
    public AIDifficultyData ffaDifficultyData;
    [SerializeField] private AssetReference _tutoModeData;
    /// <summary>
    /// The tutorial mode is the one mode that does not call OnLoaded, so it never enters the
    /// inventory here; its callback hands it to gameType instead.
    /// </summary>
    public MultiplayerModeData tutoModeData;
    [SerializeField] private AssetReference _partyModeData;
    public MultiplayerModeData partyModeData;
    [SerializeField] private AssetReference _ffaModeData;
    public MultiplayerModeData ffaModeData;
    [SerializeField] private AssetReference _GolfModeData;
    public MultiplayerModeData golfModeData;
    [SerializeField] private AssetReference _SumoModeData;
    public MultiplayerModeData sumoModeData;
    [SerializeField] private AssetReference _FootModeData;
    public MultiplayerModeData footModeData;
    [SerializeField] private AssetReference _TennisModeData;
    public MultiplayerModeData tennisModeData;
    [SerializeField] private AssetReference _IdolModeData;
    public MultiplayerModeData idolModeData;
    [SerializeField] private AssetReference _JinxedModeData;
    public MultiplayerModeData jinxedModeData;
    [SerializeField] private AssetReference _GeneralData;
    /// <summary>
    /// Stored in gameType twice, as the current and the _original data, and both refer to the same
    /// loaded asset.
    /// </summary>
    public GameGeneralData generalData;
    [SerializeField] private AssetReference _PhysicData;
    public GamePhysicData physicData;
    [SerializeField] private AssetReference _SumoPhysicData;
    public GamePhysicData sumoPhysicData;
    /// <summary>
    /// Must be assigned by the time the eighth mode callback runs, since OnLoaded adds to its
    /// MultiplayerModes list.
    /// </summary>
    public GameModeInventory gameModeInventory;
    /// <summary>
    /// Receives the tutorial mode, general data, physics data and the first vote pool from the
    /// callbacks, so it must be assigned before they fire.
    /// </summary>
    public GameType gameType;
    public AssetReference _playerSetupData;
    public PlayerSetupData playerSetupData;
    public AssetReference _playerSetupData1;
    public PlayerSetupData playerSetupData1;
    public AssetReference _playerSetupData2;
    public PlayerSetupData playerSetupData2;
    public AssetReference _playerSetupData3;
    public PlayerSetupData playerSetupData3;

    /// <summary>
    /// These references load prefab assets as GameObjects; nothing here instantiates them in a
    /// scene.
    /// </summary>
    [SerializeField] private AssetReferenceGameObject _idolServer;
    public GameObject idolServer;
    [SerializeField] private AssetReferenceGameObject _idolClient;
    public GameObject idolClient;
    [SerializeField] private AssetReferenceGameObject _jinxServer;
    public GameObject jinxServer;
    [SerializeField] private AssetReferenceGameObject _jinxClient;
    public GameObject jinxClient;
    
    [SerializeField] private AssetReference _postcardVideo1;
    public VideoClip postcardVideo1;
    [SerializeField] private AssetReference _postcardVideo2;
    public VideoClip postcardVideo2;
    [SerializeField] private AssetReference _postcardVideo3;
    public VideoClip postcardVideo3;
    [SerializeField] private AssetReference _postcardVideo4;
    public VideoClip postcardVideo4;
    [SerializeField] private AssetReference _postcardVideo5;
    public VideoClip postcardVideo5;
    [SerializeField] private AssetReference _postcardVideo6;
    public VideoClip postcardVideo6;
    
    [SerializeField]
    private AssetReferenceSprite _postcardEndLoading;
    public VideoClip postcardEndLoading;
    
    private AssetBundle _postcardVideos;

    public string postcardPath;
    
    /// <summary>
    /// Counts finished mode loads for OnLoaded. Awake resets it to 0, so a value saved in the
    /// inspector cannot move the trigger point.
    /// </summary>
    [SerializeField]
    public int count;

    protected override void Awake()
    {
        base.Awake();
        count = 0;
        // Loads start during Awake, before other objects' Start methods in the same scene run, but
        // most results arrive later.
        LoadAssets();
    }

    public void LoadAssets()
    {
        _ffaDifficulty.LoadAssetAsync<AIDifficultyData>().Completed += handle =>
        {
            ffaDifficultyData = handle.Result;
        };
        
        // The tutorial callback passes the mode straight to gameType and does not count toward
        // OnLoaded.
        _tutoModeData.LoadAssetAsync<MultiplayerModeData>().Completed += handle =>
                                                                         {
                                                                             tutoModeData = handle.Result;
                                                                             gameType.tutorialGameMode = tutoModeData;
                                                                         };
        
        // This callback and the seven after it, through jinxed, each call OnLoaded exactly once
        // per load.
        _partyModeData.LoadAssetAsync<MultiplayerModeData>().Completed += handle =>
                                                                        {
                                                                            partyModeData = handle.Result;
                                                                            OnLoaded();
                                                                        };
        
        _ffaModeData.LoadAssetAsync<MultiplayerModeData>().Completed += handle =>
                                                                        {
                                                                            ffaModeData = handle.Result;
                                                                            
                                                                            OnLoaded();
                                                                        };
        
        _GolfModeData.LoadAssetAsync<MultiplayerModeData>().Completed += handle =>
        {
            golfModeData = handle.Result;
            OnLoaded();
        };
        
        _FootModeData.LoadAssetAsync<MultiplayerModeData>().Completed += handle =>
        {
            footModeData = handle.Result;
            OnLoaded();
        };
        
        _SumoModeData.LoadAssetAsync<MultiplayerModeData>().Completed += handle =>
        {
            sumoModeData = handle.Result;
            OnLoaded();
        };
        
        _TennisModeData.LoadAssetAsync<MultiplayerModeData>().Completed += handle =>
        {
            tennisModeData = handle.Result;
            OnLoaded();
        };
        
        _IdolModeData.LoadAssetAsync<MultiplayerModeData>().Completed += handle =>
        {
            idolModeData = handle.Result;
            OnLoaded();
        };
        
        _JinxedModeData.LoadAssetAsync<MultiplayerModeData>().Completed += handle =>
        {
            jinxedModeData = handle.Result;
            OnLoaded();
        };
        
        
        // The current and original general data are set together, so anything comparing them sees
        // them equal right after loading.
        _GeneralData.LoadAssetAsync<GameGeneralData>().Completed += handle =>
                                                                  {
                                                                      generalData = handle.Result;
                                                                      gameType.gameGeneralData = generalData;
                                                                      gameType._originalGameGeneralData = generalData;
                                                                      
                                                                  };
        
        _PhysicData.LoadAssetAsync<GamePhysicData>().Completed += handle =>
                                                                  {
                                                                      physicData = handle.Result;
                                                                      gameType.gamePhysicData = physicData;
                                                                      gameType._originalGamePhysicData = physicData;
                                                                  };
        
        _SumoPhysicData.LoadAssetAsync<GamePhysicData>().Completed += handle =>
                                                               {
                                                                   sumoPhysicData = handle.Result;
                                                               };
        
        _playerSetupData.LoadAssetAsync<PlayerSetupData>().Completed += handle =>
                                                               {
                                                                   playerSetupData = handle.Result;
                                                               };
        _playerSetupData1.LoadAssetAsync<PlayerSetupData>().Completed += handle =>
                                                               {
                                                                   playerSetupData1 = handle.Result;
                                                               };
        _playerSetupData2.LoadAssetAsync<PlayerSetupData>().Completed += handle =>
                                                               {
                                                                   playerSetupData2 = handle.Result;
                                                               };
        _playerSetupData3.LoadAssetAsync<PlayerSetupData>().Completed += handle =>
                                                               {
                                                                   playerSetupData3 = handle.Result;
                                                               };
        
        // The idol and jinx prefabs load independently of each other and of the mode data, with no
        // ordering between them.
        _idolServer.LoadAssetAsync().Completed += handle =>
                                                  {
                                                      idolServer = handle.Result;
                                                  };
        
        _idolClient.LoadAssetAsync().Completed += handle =>
                                                  {
                                                      idolClient = handle.Result;
                                                  };
        
        _jinxClient.LoadAssetAsync().Completed += handle =>
                                                  {
                                                     jinxClient = handle.Result;
                                                  };
        
        _jinxServer.LoadAssetAsync().Completed += handle =>
                                                   {
                                                      jinxServer = handle.Result;
                                                   };

        
        
        
        _postcardVideo1.LoadAssetAsync<VideoClip>().Completed += handle =>
                                                                          {
                                                                              postcardVideo1 = handle.Result;

                                                                          };
    }

    /// <summary>
    /// Eight mode callbacks call this. count reaches 8 only once party, ffa, golf, foot, sumo,
    /// tennis, idol and jinxed have all arrived. The equality test fires just on that eighth call;
    /// any later call does nothing.
    /// </summary>
    public void OnLoaded()
    {
        count++;
        if (count == 8)
        {
            // The order here is fixed and does not depend on which load finished first. Because
            // GameModeInventory uses list positions as ids, an empty list yields party 0, ffa 1,
            // foot 2, tennis 3, idol 4, golf 5, jinxed 6, sumo 7.
            gameModeInventory.MultiplayerModes.Add(partyModeData);
            gameModeInventory.MultiplayerModes.Add(ffaModeData);
            // Only ffa, foot and golf enter the first vote pool.
            gameType.firstVotePool.Add(ffaModeData);

            gameModeInventory.MultiplayerModes.Add(footModeData);
            gameType.firstVotePool.Add(footModeData);
            gameModeInventory.MultiplayerModes.Add(tennisModeData);
            gameModeInventory.MultiplayerModes.Add(idolModeData);
            
            gameModeInventory.MultiplayerModes.Add(golfModeData);
            gameType.firstVotePool.Add(golfModeData);
            
            gameModeInventory.MultiplayerModes.Add(jinxedModeData);
            gameModeInventory.MultiplayerModes.Add(sumoModeData);
        }
    }
}
