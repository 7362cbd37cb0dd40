/*
 * Pairs a Unity position and rotation as a value type, copied on assignment.
 */
using UnityEngine;

public struct TransformStruct
{
    public Vector3 Position;
    public Quaternion Rotation;
}
