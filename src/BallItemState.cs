/*
 * Holds a ball's networked snapshot as separate floats and bytes, and moves it between peers and
 * between frames. Serialize and Deserialize share one wire layout that stores position, velocity
 * and scale as hundredths and rotation as full floats. ReconstructState patches a kept snapshot
 * from a BallItemStateDelta whose mask marks which fields to leave alone. Interpolate blends
 * between two snapshots and Extrapolate projects past the newer one, both through the read-only
 * Unity properties.
 */
using System;
using LiteNetLib.Utils;
using UnityEngine;

[Serializable]
public struct BallItemState
{
    /// <summary>
    /// On the wire each coordinate is a short of hundredths, so only values whose scaled form fits
    /// a short (about -327.68 to 327.67) come back as sent; 1.237 goes out as 123 and reads back as
    /// 1.23.
    /// </summary>
    public float PositionX, PositionY, PositionZ;
    /// <summary>
    /// Euler degrees. The blend methods write them from Quaternion.eulerAngles, so they come out in
    /// 0 to 360 even when the inputs were negative.
    /// </summary>
    public float RotationX, RotationY, RotationZ;
    /// <summary>
    /// One uniform factor, sent as a byte of hundredths and so limited to 0 to 2.55; 1.5 goes out
    /// as 150.
    /// </summary>
    public float Scale;
    public float VelocityX, VelocityY, VelocityZ;
    public byte SpeedState;
    public byte Owner;

    public Vector3 Position
    {
        get => new Vector3(PositionX, PositionY, PositionZ);
    }
    
    public Quaternion Rotation
    {
        get => Quaternion.Euler(RotationX, RotationY, RotationZ);
    }

    public Vector3 LocalScale
    {
        get => new Vector3(Scale, Scale, Scale);
    }
    
    public Vector3 Velocity
    {
        get => new Vector3(VelocityX, VelocityY, VelocityZ);
    }

    /// <summary>
    /// Bit n of nullableMask stands for the nth field in declaration order, from bit 0 PositionX to
    /// bit 11 Owner. A set bit keeps the current value and a clear bit copies the delta's. A mask
    /// of 1 therefore updates everything except PositionX.
    /// </summary>
    public void ReconstructState(BallItemStateDelta delta)
    {
        if((delta.nullableMask & 1 << 0) == 0)
        {
            PositionX = delta.PositionX;
        }
        
        if((delta.nullableMask & 1 << 1) == 0)
        {
            PositionY = delta.PositionY;
        }
        
        if((delta.nullableMask & 1 << 2) == 0)
        {
            PositionZ = delta.PositionZ;
        }
        
        if((delta.nullableMask & 1 << 3) == 0)
        {
            RotationX = delta.RotationX;
        }
        
        if((delta.nullableMask & 1 << 4) == 0)
        {
            RotationY = delta.RotationY;
        }
        
        if((delta.nullableMask & 1 << 5) == 0)
        {
            RotationZ = delta.RotationZ;
        }
        
        if((delta.nullableMask & 1 << 6) == 0)
        {
            Scale = delta.Scale;
        }
        
        if((delta.nullableMask & 1 << 7) == 0)
        {
            VelocityX = delta.VelocityX;
        }
        
        if((delta.nullableMask & 1 << 8) == 0)
        {
            VelocityY = delta.VelocityY;
        }
        
        if((delta.nullableMask & 1 << 9) == 0)
        {
            VelocityZ = delta.VelocityZ;
        }
        
        if((delta.nullableMask & 1 << 10) == 0)
        {
            SpeedState = delta.SpeedState;
        }
        
        if((delta.nullableMask & 1 << 11) == 0)
        {
            Owner = delta.Owner;
        }
    } 

    /// <summary>
    /// Writes 27 bytes in this order: three shorts, three floats, one byte, three shorts,
    /// SpeedState, Owner. The casts drop the fraction toward zero, so 0.019 goes out as 1 and reads
    /// back as 0.01.
    /// </summary>
    public static void Serialize(NetDataWriter writer, BallItemState variable)
    {
        writer.Put((short)(variable.PositionX * 100.0f));
        writer.Put((short)(variable.PositionY * 100.0f));
        writer.Put((short)(variable.PositionZ * 100.0f));
        
        writer.Put(variable.RotationX);
        writer.Put(variable.RotationY);
        writer.Put(variable.RotationZ);
        
        writer.Put((byte)(variable.Scale * 100.0f));
        
        writer.Put((short)(variable.VelocityX * 100.0f));
        writer.Put((short)(variable.VelocityY * 100.0f));
        writer.Put((short)(variable.VelocityZ * 100.0f));
        
        writer.Put(variable.SpeedState);
        
        writer.Put(variable.Owner);

    }
    
    /// <summary>
    /// Reads in exactly the order and widths that Serialize writes. Dividing by 100f turns the
    /// stored hundredths back into units.
    /// </summary>
    public static BallItemState Deserialize(NetDataReader reader)
    {
        BallItemState state = new BallItemState();

        state.PositionX = reader.GetShort() / 100f;
        state.PositionY = reader.GetShort() / 100f;
        state.PositionZ = reader.GetShort() / 100f;
        
        state.RotationX = reader.GetFloat();
        state.RotationY = reader.GetFloat();
        state.RotationZ = reader.GetFloat();
        
        state.Scale = reader.GetByte() / 100f;
        
        state.VelocityX = reader.GetShort() / 100f;
        state.VelocityY = reader.GetShort() / 100f;
        state.VelocityZ = reader.GetShort() / 100f;
        
        state.SpeedState = reader.GetByte();
        
        state.Owner = reader.GetByte();
        
        return state;
    }
    
    /// <summary>
    /// A factor of 0 returns newState's values, and each whole unit adds one more old-to-new step
    /// beyond them. With old x 1, new x 3 and factor 0.5, the result x is 3 + 2 × 0.5 = 4.
    /// </summary>
    public static BallItemState Extrapolate(BallItemState oldState, BallItemState newState, float factor)
    {
        BallItemState lerpedState = new BallItemState();
        
        
        Vector3 lerpedPosition = newState.Position + ((newState.Position - oldState.Position) * (factor));
        
        // SlerpUnclamped puts newState at t = 1, so factor + 1 keeps rotation on the same scale as
        // the linear terms.
        Quaternion lerpedRotation = Quaternion.SlerpUnclamped(oldState.Rotation, newState.Rotation, factor + 1);
        
        Vector3 lerpedScale = newState.LocalScale + ((newState.LocalScale - oldState.LocalScale) * (factor));
        
        Vector3 lerpedVelocity = newState.Velocity + ((newState.Velocity - oldState.Velocity) * (factor));
        
        
        lerpedState.PositionX = lerpedPosition.x;
        lerpedState.PositionY = lerpedPosition.y;
        lerpedState.PositionZ = lerpedPosition.z;
        
        lerpedState.RotationX = lerpedRotation.eulerAngles.x;
        lerpedState.RotationY = lerpedRotation.eulerAngles.y;
        lerpedState.RotationZ = lerpedRotation.eulerAngles.z;

        lerpedState.Scale = lerpedScale.x;

        lerpedState.VelocityX = lerpedVelocity.x;
        lerpedState.VelocityY = lerpedVelocity.y;
        lerpedState.VelocityZ = lerpedVelocity.z;

        lerpedState.SpeedState = newState.SpeedState;
        lerpedState.Owner = newState.Owner;
        
        return lerpedState;
    }
    
    public static BallItemState Interpolate(BallItemState oldState, BallItemState newState, float factor)
    {
        BallItemState lerpedState = new BallItemState();
        
        
        // Vector3.Lerp and Quaternion.Lerp clamp factor to 0..1, so the result never overshoots;
        // 0.25 lands a quarter of the way from old to new.
        Vector3 lerpedPosition = Vector3.Lerp(oldState.Position, newState.Position, factor);
        
        Quaternion lerpedRotation = Quaternion.Lerp(oldState.Rotation, newState.Rotation, factor);
        
        Vector3 lerpedScale = Vector3.Lerp(oldState.LocalScale, newState.LocalScale, factor);
        
        Vector3 lerpedVelocity = Vector3.Lerp(oldState.Velocity, newState.Velocity, factor);
        
        
        lerpedState.PositionX = lerpedPosition.x;
        lerpedState.PositionY = lerpedPosition.y;
        lerpedState.PositionZ = lerpedPosition.z;
        
        lerpedState.RotationX = lerpedRotation.eulerAngles.x;
        lerpedState.RotationY = lerpedRotation.eulerAngles.y;
        lerpedState.RotationZ = lerpedRotation.eulerAngles.z;

        lerpedState.Scale = lerpedScale.x;

        lerpedState.VelocityX = lerpedVelocity.x;
        lerpedState.VelocityY = lerpedVelocity.y;
        lerpedState.VelocityZ = lerpedVelocity.z;

        // Discrete fields are not blended here; they keep the older snapshot's values for every
        // factor.
        lerpedState.SpeedState = oldState.SpeedState;
        lerpedState.Owner = oldState.Owner;
        
        return lerpedState;
    }
}
