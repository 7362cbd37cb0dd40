/*
 * Holds a pickable's position and Euler rotation as six floats, applies a field-masked delta to
 * itself, and writes a fixed twelve-byte record of six scaled shorts. Extrapolate and Interpolate
 * blend two states for GameStateInterpolator.
 */
using LiteNetLib.Utils;
using UnityEngine;

[System.Serializable]
public struct PickableItemState
{
    public float PositionX;
    public float PositionY;
    public float PositionZ;

    public float RotationX;
    public float RotationY;
    public float RotationZ;

    public Quaternion Rotation => Quaternion.Euler(RotationX, RotationY, RotationZ);
    public Vector3 RotationEuler => new Vector3(RotationX, RotationY, RotationZ);
    public Vector3 Position => new Vector3(PositionX, PositionY, PositionZ);

    /// <summary>
    /// Copies each field whose mask bit is clear, with bits 0 to 5 in field order. It changes this
    /// struct in place, so a copy taken from a map must be stored back afterwards.
    /// </summary>
    public void ReconstructState(PickableItemStateDelta delta)
    {
        if ((delta.nullableMask & 0b0000_0000_0000_0001) == 0)
        {
            PositionX = delta.PositionX;
        }
        if ((delta.nullableMask & 0b0000_0000_0000_0010) == 0)
        {
            PositionY = delta.PositionY;
        }
        if ((delta.nullableMask & 0b0000_0000_0000_0100) == 0)
        {
            PositionZ = delta.PositionZ;
        }

        if ((delta.nullableMask & 0b0000_0000_0000_1000) == 0)
        {
            RotationX = delta.RotationX;
        }
        if ((delta.nullableMask & 0b0000_0000_0001_0000) == 0)
        {
            RotationY = delta.RotationY;
        }
        if ((delta.nullableMask & 0b0000_0000_0010_0000) == 0)
        {
            RotationZ = delta.RotationZ;
        }
    }

    public static void Serialize(NetDataWriter writer, PickableItemState variable)
    {
        writer.Put((short)(variable.PositionX * 100f));
        writer.Put((short)(variable.PositionY * 100f));
        writer.Put((short)(variable.PositionZ * 100f));

        // Rotations are kept in fiftieths of a degree, so 359.99 becomes 17999 and reads back as
        // 359.98; the short range allows about ±655 degrees.
        writer.Put((short)(variable.RotationX * 50f));
        writer.Put((short)(variable.RotationY * 50f));
        writer.Put((short)(variable.RotationZ * 50f));
    }

    public static PickableItemState Deserialize(NetDataReader reader)
    {
        return new PickableItemState()
        {
            PositionX = reader.GetShort() / 100f,
            PositionY = reader.GetShort() / 100f,
            PositionZ = reader.GetShort() / 100f,

            RotationX = reader.GetShort() / 50f,
            RotationY = reader.GetShort() / 50f,
            RotationZ = reader.GetShort() / 50f
        };
    }

    public static PickableItemState Extrapolate(PickableItemState oldState, PickableItemState newState, float factor)
    {
        // Position continues past the newer state along the last step: factor 0 returns the newer
        // position, and factor 0.5 adds half the step again.
        Vector3 position = newState.Position + ((newState.Position - oldState.Position) * factor);

        // factor + 1 is used because SlerpUnclamped measures from the older rotation, so 1 lands
        // on the newer rotation and values above 1 carry the turn onward.
        Vector3 rotation = Quaternion.SlerpUnclamped(oldState.Rotation, newState.Rotation, factor + 1).eulerAngles;

        return new PickableItemState()
        {
            PositionX = position.x,
            PositionY = position.y,
            PositionZ = position.z,

            RotationX = rotation.x,
            RotationY = rotation.y,
            RotationZ = rotation.z
        };
    }

    public static PickableItemState Interpolate(PickableItemState oldState, PickableItemState newState, float factor)
    {
        // Vector3.Lerp and Quaternion.Lerp clamp factor to 0..1, and eulerAngles returns each
        // angle in the 0 to 360 range.
        Vector3 position = Vector3.Lerp(oldState.Position, newState.Position, factor);

        Vector3 rotation = Quaternion.Lerp(oldState.Rotation, newState.Rotation, factor).eulerAngles;

        return new PickableItemState()
        {
            PositionX = position.x,
            PositionY = position.y,
            PositionZ = position.z,

            RotationX = rotation.x,
            RotationY = rotation.y,
            RotationZ = rotation.z
        };
    }
}
