/*
 * Hands out one-byte ids that pack a pickable type into the high four bits and a per-type counter
 * into the low four. The counters live in a static dictionary shared by all callers, and Reset
 * starts every type again at 0.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PickabaleIdGenerator
{
    static Dictionary<PickabaleType, byte> nextIdPerType = new Dictionary<PickabaleType, byte>();

    public static void Reset()
    {
        nextIdPerType.Clear();
    }

    public static byte GetId(PickabaleType pickableType = PickabaleType.Pickabale)
    {
        if (!nextIdPerType.ContainsKey(pickableType))
        {
            nextIdPerType.Add(pickableType, 0);
        }
        else
        {
            // The counter runs from 0 to 15. After it hands out 15 it holds 16, which is reset to
            // 0 here.
            if (nextIdPerType[pickableType] > 0b_1111)
            {
                nextIdPerType[pickableType] = 0;
            }
        }

        var id = nextIdPerType[pickableType];
        nextIdPerType[pickableType]++;

        // Example: a type with value 2 and counter 5 gives 0x25, which is 37, and GetType shifts
        // it back down to 2.
        return (byte) (((byte) pickableType << 4) | id);
    }

    public static PickabaleType GetType(byte pickableId)
    {
        return (PickabaleType) (pickableId >> 4);
    }
}
