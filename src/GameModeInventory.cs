/*
 * Converts between multiplayer modes and integer ids, where an id is the mode's position in
 * MultiplayerModes. Every side exchanging ids needs the list in the same order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;

public class GameModeInventory : SingletonMB<GameModeInventory>
{
    public List<MultiplayerModeData> MultiplayerModes;

    public int[] GetModesIds(List<MultiplayerModeData> modes)
    {
        int[] ids = new int[modes.Count];

        for (int i = 0; i < modes.Count; i++)
        {
            int indexOf = MultiplayerModes.FindIndex(el => el.Equals(modes[i]));

            // A missing mode leaves its slot at 0, which is the first mode's id.
            if (indexOf < 0)
            {
                Debug.LogWarning("Mode not found");
                continue;
            }

            ids[i] = indexOf;
        }

        return ids;
    }

    public MultiplayerModeData[] GetModesFromIds(int[] modesIds)
    {
        MultiplayerModeData[] modes = new MultiplayerModeData[modesIds.Length];

        for (int i = 0; i < modesIds.Length; i++)
        {
            // An id outside the list makes the List indexer throw.
            modes[i] = MultiplayerModes[modesIds[i]];
        }

        return modes;
    }

    public int GetIdFromMode(MultiplayerModeData mode)
    {
        for (int i = 0; i < MultiplayerModes.Count; i++)
        {
            if (MultiplayerModes[i].Equals(mode))
            {
                return i;
            }
        }

        // A mode that is not found also gets 0.
        return 0;
    }
}
