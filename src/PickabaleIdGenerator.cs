using System.Collections.Generic;
using UnityEngine;

public static class PickabaleIdGenerator
{
    static Dictionary<PickabaleType, byte> keyValuePairs = new Dictionary<PickabaleType, byte>();

    public static void Reset()
    {
        keyValuePairs.Clear();
    }

    public static byte GetId(PickabaleType pickableType = PickabaleType.Pickabale)
    {
        if (!keyValuePairs.ContainsKey(pickableType))
        {
            keyValuePairs.Add(pickableType, 0);
        }
        else
        {
            if (keyValuePairs[pickableType] > 0b_1111)
            {
                keyValuePairs[pickableType] = 0;
            }
        }

        var id = keyValuePairs[pickableType];
        keyValuePairs[pickableType]++;

        return (byte) (((byte) pickableType << 4) | id);
    }

    public static PickabaleType GetType(byte pickableId)
    {
        return (PickabaleType) (pickableId >> 4);
    }
}
