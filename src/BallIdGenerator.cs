/*
 * Hands out one-byte ball ids that pack the ball type into the high four bits and a per-type slot
 * from 0 to 15 into the low four bits. A static dictionary records which slots each type has in
 * use. GetBallId takes the slot after the last one recorded and falls back to the lowest free
 * slot. RemoveBallId frees a slot, and Reset forgets every type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class BallIdGenerator
{
    static Dictionary<PreSpawnBallType, List<byte>> idsPerBallType = new Dictionary<PreSpawnBallType, List<byte>>();

    public static void Reset()
    {
        idsPerBallType.Clear();
    }

    public static void RemoveBallId(PreSpawnBallType ballType, byte id)

    {
        // Shifting left then right by four inside a byte keeps only the low four bits, so a full
        // id such as 0x35 becomes slot 0x05 before lookup.
        var idTemp = (byte)(id << 4);
        idTemp = (byte)(idTemp >> 4);

        if (idsPerBallType.ContainsKey(ballType))
        {
            var ids = idsPerBallType[ballType];
            if (ids.Contains(idTemp))
            {
                ids.Remove(idTemp);
            }
            idsPerBallType[ballType] = ids;
        }
    }
    public static byte GetBallId(PreSpawnBallType ballType)
    {
        byte id = 0;

        if (!idsPerBallType.ContainsKey(ballType))
        {
            // The first id for a type is always slot 0, and it is recorded at once.
            var list = new List<byte>();
            list.Add(0);
            idsPerBallType.Add(ballType, list);
        }

        else
        {
            var list = idsPerBallType[ballType];

            if (list.Count > 0)
            {
                id = list[list.Count - 1];
                id++;
            }

            else
            {
                id = 0;
            }

            // For example, if the last slot recorded is 15, the next is 16, which is out of range,
            // so the scan for the lowest free slot runs instead.
            if (id > 15 || list.Contains(id))
            {
                id = GetNextIdForBallType(ballType);
            }

            idsPerBallType[ballType].Add(id);
        }
        // Type 2 with slot 3 gives 0x23.
        return (byte)((byte)ballType << 4 | id);
    }

    static byte GetNextIdForBallType(PreSpawnBallType ballType)
    {
        var precedentIds = idsPerBallType[ballType];

        for (int i = 0; i < 16; i++)
        {
            if (!precedentIds.Contains((byte)i))
            {
                return (byte)i;
            }
        }
        return 0;
    }

    public static PreSpawnBallType GetBallType(byte ballId)
    {
        return (PreSpawnBallType)(ballId >> 4);
    }
}
