/*
 * Singleton that carries match setup between scenes. SetMatchInfo builds a MatchInfoData from the
 * scene, loading mode, players and mode id, and GetMatchInfo hands it out. Clear drops it, so
 * GetMatchInfo returns null until SetMatchInfo is called again. PlayerMatchInfo is written to and
 * read from LiteNetLib packets.
 */
using System.Collections.Generic;
using UnityEngine;

public class MatchInfoHolder : SingletonMB<MatchInfoHolder>
{
    private MatchInfoData MatchInfoData;
    public byte[] FinalOrder { get; set; }

    public void SetMatchInfo(string sceneName, LoadingSceneMode loadingSceneMode, List<PlayerMatchInfo> players, int modeId)
    {
        // Keeps the caller's list itself, not a copy, so later edits to that list show through.
        this.MatchInfoData = new MatchInfoData()
        {
            SceneName = sceneName,
            LoadingSceneMode = loadingSceneMode,
            PlayersInfos = players,
            ModeId = modeId
        };
    }

    public MatchInfoData GetMatchInfo()
    {
        return this.MatchInfoData;
    }

    public void Clear()
    {
        this.MatchInfoData = null;
    }
	
}

public class MatchInfoData
{
    public string SceneName;
    public LoadingSceneMode LoadingSceneMode;
    public int ModeId;
    public List<PlayerMatchInfo> PlayersInfos = new List<PlayerMatchInfo>();
    
}

public class PlayerMatchInfo
{
    public byte PlayerId;
    public string Name;
    public int SkinId;
    public bool isBot;
    public bool isReplacementBot;
    public int InputId;

    #region serialize deserialize

    /// <summary>
    /// Only the id, name and skin go over the network, in this order, and Deserialize must read
    /// them in the same order. The bot flags and InputId arrive as false and 0.
    /// </summary>
    public static void Serialize(LiteNetLib.Utils.NetDataWriter writer, PlayerMatchInfo variable)
    {
        writer.Put(variable.PlayerId);
        writer.Put(variable.Name);
        writer.Put(variable.SkinId);
    }

    public static PlayerMatchInfo Deserialize(LiteNetLib.Utils.NetDataReader reader)
    {
        var variable = new PlayerMatchInfo();
        variable.PlayerId = reader.GetByte();
        variable.Name = reader.GetString();
        variable.SkinId = reader.GetInt();
        return variable;
    }

    #endregion
}
