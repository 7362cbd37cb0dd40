/*
 * Connects to Steam when the scene starts, runs its callbacks every frame and shuts the client
 * down when the application quits. After startup it logs the user's Steam name and syncs
 * achievement progress. Every achievement entry gathered from AchivementsManager that Steam
 * reports as unlocked has its PlayerPrefs counter raised to the required amount, so local progress
 * matches Steam. Other methods unlock, query or clear single achievements by id, and
 * ClearAchivementProgression clears the whole list on Steam.
 */
using MoreMountains.CorgiEngine;
using System;
using System.Collections.Generic;
using Steamworks.Data;
using UnityEngine;

public class SteamIntegration : SingletonMB<SteamIntegration>
{
    // Steam app id placeholder, set to the game's id
    private const uint SteamAppId = 0u;

    // Start is called before the first frame update
    void Start()
    {
        // Any exception from init, the name log or the sync is logged and swallowed, so the game
        // keeps running without Steam; if init throws, the sync is skipped.
        try
        {
            Steamworks.SteamClient.Init(SteamAppId, true);
            PrintYourName();
            FetchAchivementProgression();
        }
        catch (Exception e)
        {

            Debug.Log(e);
        }
        
        
    }

    // Update is called once per frame
    void Update()
    {
        // Runs pending Steam callbacks each frame.
        Steamworks.SteamClient.RunCallbacks();
    }

    public void FetchAchivementProgression()
    {
        // Without an AchivementsManager instance nothing is synced.
        var achivementManager = SingletonMB<AchivementsManager>.Instance;

        if (achivementManager != null)
        {
            // Flattens ten achievement collections and four single entries into one list;
            // ClearAchivementProgression builds the same list, so any new entry must be added in
            // both places.
            List<AchivementsData> list = new List<AchivementsData>();
            list.AddRange(achivementManager.gamePlayed);
            list.AddRange(achivementManager.playerKilledInTrap);
            list.AddRange(achivementManager.playerKilledBySpikeBall);
            list.AddRange(achivementManager.playerKilledByGhost);
            list.AddRange(achivementManager.playerKilledInHole);
            list.AddRange(achivementManager.playerKilledInSumo);
            list.AddRange(achivementManager.footballScoredPoint);
            list.AddRange(achivementManager.tennisScoredPoint);
            list.AddRange(achivementManager.idolScoredPoint);
            list.AddRange(achivementManager.billardScoredPoint);
            list.Add(achivementManager.tuto);
            list.Add(achivementManager.tieBreaker);
            list.Add(achivementManager.foot71);
            list.Add(achivementManager.tennis01);

            for (int i = 0; i < list.Count; i++)
            {
                // Only raises and never lowers: an unlocked entry with a stored 3 and an amount of
                // 10 is set to 10, a stored 12 is left alone, and a missing key reads as 0.
                if(IsThisAchivementUnlocked(list[i].IdName) && PlayerPrefs.GetInt(list[i].playerPrefName)<list[i].amount)
                {
                    PlayerPrefs.SetInt(list[i].playerPrefName, list[i].amount);
                    Debug.Log(list[i].IdName+"  already unlocked, new value for "+ list[i].playerPrefName + " = " + PlayerPrefs.GetInt(list[i].playerPrefName));
                }
            }
        }
    }

    /// <summary>
    /// Clears each listed achievement on Steam only; the PlayerPrefs counters keep their values.
    /// </summary>
    public void ClearAchivementProgression()
    {
        var achivementManager = SingletonMB<AchivementsManager>.Instance;

        if (achivementManager != null)
        {
            List<AchivementsData> list = new List<AchivementsData>();
            list.AddRange(achivementManager.gamePlayed);
            list.AddRange(achivementManager.playerKilledInTrap);
            list.AddRange(achivementManager.playerKilledBySpikeBall);
            list.AddRange(achivementManager.playerKilledByGhost);
            list.AddRange(achivementManager.playerKilledInHole);
            list.AddRange(achivementManager.playerKilledInSumo);
            list.AddRange(achivementManager.footballScoredPoint);
            list.AddRange(achivementManager.tennisScoredPoint);
            list.AddRange(achivementManager.idolScoredPoint);
            list.AddRange(achivementManager.billardScoredPoint);
            list.Add(achivementManager.tuto);
            list.Add(achivementManager.tieBreaker);
            list.Add(achivementManager.foot71);
            list.Add(achivementManager.tennis01);

            for (int i = 0; i < list.Count; i++)
            {
                ClearAchivementStatus(list[i].IdName);
            }
        }
    }


    public bool IsThisAchivementUnlocked(string id)
    {
        Achievement achievement = new Achievement(id);
        // Reads the unlocked flag that Steam holds for this id.
        return achievement.State;
    }

    public void UnlockAchivement(string id)
    {
        Achievement achievement = new Achievement(id);
        try
        {
            achievement.Trigger();
        }
        catch(Exception e)
        {
            Debug.Log(e);
        }
        
        // This line runs whether or not Trigger threw.
        Debug.Log("Achivements " + id +" unlocked");
    }

    public void ClearAchivementStatus(string id)
    {
        Achievement achievement = new Achievement(id);
        try
        {
            achievement.Clear();
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
        // This line runs whether or not Clear threw.
        Debug.Log("Achivements " + id + " cleared");
    }

    void PrintYourName()
    {
        Debug.Log(Steamworks.SteamClient.Name);
    }

    protected override void OnApplicationQuit()
    {
        // Shuts down the Steam client as the application quits, in place of the singleton base's
        // quit handling.
        Steamworks.SteamClient.Shutdown();
    }
}
