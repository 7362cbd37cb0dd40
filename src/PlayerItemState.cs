/*
 * Full network snapshot of a player: transform, velocity, state bytes, alive flag, nested kick
 * state and effects. Serialize and Deserialize write and read the whole snapshot in a fixed order.
 * ReconstructState patches it from a PlayerItemStateDelta using the delta's mask bits. Interpolate
 * and Extrapolate build in-between or predicted snapshots from two received ones. The float fields
 * are the stored form, and the Vector3 and Quaternion views are rebuilt from them on each access.
 */
using LiteNetLib.Utils;
using UnityEngine;
public struct PlayerItemState{
    public float PositionX;
    public float PositionY;
    public float PositionZ;
    public float RotationX;
    public float RotationY;
    public float RotationZ;
    public float Scale;
    public float VelocityX;
    public float VelocityY;
    public float VelocityZ;
    public byte PlayerState;
    public byte SpeedState;
    public bool IsAlive;
    public PlayerKickState PlayerKickState;
    public byte Effects;
	
	
	public Vector3 Position => new Vector3(PositionX, PositionY, PositionZ);
	/// <summary>
	/// Euler angles in degrees, applied in Unity's Z, X, Y order.
	/// </summary>
	public Quaternion Rotation => Quaternion.Euler(RotationX, RotationY, RotationZ);
	public Vector3 LocalScale => new Vector3(Scale, Scale, Scale);
	public Vector3 Velocity => new Vector3(VelocityX, VelocityY, VelocityZ);
	
    #region Delta Reconstruct
	/// <summary>
	/// Changes this struct in place, so call it on a stored variable, not on a returned copy. A
	/// field is copied only when its bit in the delta mask is clear. Bit 6 is skipped because
	/// GetDelta always sets it.
	/// </summary>
	public void ReconstructState(PlayerItemStateDelta delta)
	{		
        if ((delta.nullableMask & 1<<0 ) == 0) 
        {
            PositionX = delta.PositionX;
        }
        if ((delta.nullableMask & 1<<1 ) == 0) 
        {
            PositionY = delta.PositionY;
        }
        if ((delta.nullableMask & 1<<2 ) == 0) 
        {
            PositionZ = delta.PositionZ;
        }
        if ((delta.nullableMask & 1<<3 ) == 0) 
        {
            RotationX = delta.RotationX;
        }
        if ((delta.nullableMask & 1<<4 ) == 0) 
        {
            RotationY = delta.RotationY;
        }
        if ((delta.nullableMask & 1<<5 ) == 0) 
        {
            RotationZ = delta.RotationZ;
        }
        if ((delta.nullableMask & 1<<7 ) == 0) 
        {
            Scale = delta.Scale;
        }
        if ((delta.nullableMask & 1<<8 ) == 0) 
        {
            VelocityX = delta.VelocityX;
        }
        if ((delta.nullableMask & 1<<9 ) == 0) 
        {
            VelocityY = delta.VelocityY;
        }
        if ((delta.nullableMask & 1<<10 ) == 0) 
        {
            VelocityZ = delta.VelocityZ;
        }
        if ((delta.nullableMask & 1<<11 ) == 0) 
        {
            PlayerState = delta.PlayerState;
        }
        if ((delta.nullableMask & 1<<12 ) == 0) 
        {
            SpeedState = delta.SpeedState;
        }
        if ((delta.nullableMask & 1<<13 ) == 0) 
        {
            IsAlive = delta.IsAlive;
        }
        if ((delta.nullableMask & 1<<14 ) == 0) 
        {
            // The nested kick state is patched field by field from its own delta instead of being
            // replaced.
            PlayerKickState.ReconstructState(delta.PlayerKickStateDelta);
        }
        if ((delta.nullableMask & 1<<15 ) == 0) 
        {
            Effects = delta.Effects;
        }
	}
	#endregion
	
	
	#region Serialize / Deserialize
	
	public static void Serialize (NetDataWriter writer, PlayerItemState variable)
	{
        // The order here must match Deserialize exactly. Positions and velocities go as hundredths
        // in shorts, and rotations go as full floats.
        writer.Put((short) (variable.PositionX * 100.0f)); 
        writer.Put((short) (variable.PositionY * 100.0f)); 
        writer.Put((short) (variable.PositionZ * 100.0f)); 
        writer.Put(variable.RotationX); 
        writer.Put(variable.RotationY); 
        writer.Put(variable.RotationZ); 
        // Scale goes as hundredths in one byte, so it covers 0 to 2.55: 1.2 becomes 120, and 0.345
        // becomes 34, which reads back as 0.34.
        writer.Put((byte) (variable.Scale * 100.0f)); 
        writer.Put((short) (variable.VelocityX * 100.0f)); 
        writer.Put((short) (variable.VelocityY * 100.0f)); 
        writer.Put((short) (variable.VelocityZ * 100.0f)); 
        writer.Put(variable.PlayerState); 
        writer.Put(variable.SpeedState); 
        writer.Put(variable.IsAlive); 
        PlayerKickState.Serialize(writer, variable.PlayerKickState); 
        writer.Put(variable.Effects); 
	}
	
	public static PlayerItemState Deserialize (NetDataReader reader)
	{
		var variable = new PlayerItemState();
        variable.PositionX = (reader.GetShort() / 100.0f); 
        variable.PositionY = (reader.GetShort() / 100.0f); 
        variable.PositionZ = (reader.GetShort() / 100.0f); 
        variable.RotationX = (reader.GetFloat()); 
        variable.RotationY = (reader.GetFloat()); 
        variable.RotationZ = (reader.GetFloat()); 
        variable.Scale = (reader.GetByte() / 100.0f); 
        variable.VelocityX = (reader.GetShort() / 100.0f); 
        variable.VelocityY = (reader.GetShort() / 100.0f); 
        variable.VelocityZ = (reader.GetShort() / 100.0f); 
        variable.PlayerState = (reader.GetByte()); 
        variable.SpeedState = (reader.GetByte()); 
        variable.IsAlive = (reader.GetBool()); 
        variable.PlayerKickState = PlayerKickState.Deserialize(reader); 
        variable.Effects = (reader.GetByte()); 
		
		return variable;
	}	
	#endregion

    /// <summary>
    /// Predicts beyond newState by continuing the change from oldState: with factor 0.5 and x going
    /// from 1 to 2, the result is 2.5. Rotation slerps unclamped at factor + 1, where 1 is newState
    /// itself, so it keeps turning past it. Scale uses only the x component. The discrete fields
    /// come from newState.
    /// </summary>
    public static PlayerItemState Extrapolate(PlayerItemState oldState, PlayerItemState newState, float factor)
    {
        var position = newState.Position + ((newState.Position - oldState.Position) * factor);
        var direction = Quaternion.SlerpUnclamped(oldState.Rotation, newState.Rotation, factor + 1.0f);
        var localScale = newState.LocalScale + ((newState.LocalScale - oldState.LocalScale) * factor);
        var velocity = newState.Velocity + ((newState.Velocity - oldState.Velocity) * factor);

        return new PlayerItemState()
        {
            PositionX = position.x,
            PositionY = position.y,
            PositionZ = position.z,
            RotationX = direction.eulerAngles.x,
            RotationY = direction.eulerAngles.y,
            RotationZ = direction.eulerAngles.z,
            Scale = localScale.x,
            VelocityX = velocity.x,
            VelocityY = velocity.y,
            VelocityZ = velocity.z,
            PlayerState = newState.PlayerState,
            SpeedState = newState.SpeedState,
            IsAlive = newState.IsAlive,
            Effects = newState.Effects,
            PlayerKickState = PlayerKickState.Extrapolate(oldState.PlayerKickState, newState.PlayerKickState, factor)
        };
    }

    /// <summary>
    /// Blends the two snapshots at factor. Unity's Lerp clamps factor to 0..1, so factor 0.25 with
    /// x going from 0 to 4 gives 1. The kick state is blended by PlayerKickState.Interpolate.
    /// </summary>
    public static PlayerItemState Interpolate(PlayerItemState oldState, PlayerItemState newState, float factor)
    {
        var position = Vector3.Lerp(oldState.Position, newState.Position, factor);
        var direction = Quaternion.Lerp(oldState.Rotation, newState.Rotation, factor);
        var localScale = Vector3.Lerp(oldState.LocalScale, newState.LocalScale, factor);
        var velocity = Vector3.Lerp(oldState.Velocity, newState.Velocity, factor);
        return new PlayerItemState()
        {
            PositionX = position.x,
            PositionY = position.y,
            PositionZ = position.z,
            RotationX = direction.eulerAngles.x,
            RotationY = direction.eulerAngles.y,
            RotationZ = direction.eulerAngles.z,
            Scale = localScale.x,
            VelocityX = velocity.x,
            VelocityY = velocity.y,
            VelocityZ = velocity.z,
            PlayerState = oldState.PlayerState, //just dont change the state on interpolation
            SpeedState = oldState.SpeedState,
            IsAlive = oldState.IsAlive,
            Effects = oldState.Effects,
            PlayerKickState = PlayerKickState.Interpolate(oldState.PlayerKickState, newState.PlayerKickState, factor)
        };
    }
    
    
	/// <summary>
	/// Multi-line text dump for debugging, with the nested kick state last.
	/// </summary>
	public override string ToString()
	{
		return string.Empty +
		       "Position : " + Position.ToString() + "\n" +
		       "Rotation : " + Rotation.ToString() + "\n" +
		       "Scale : " + Scale.ToString() + "\n" +
		       "Velocity : " + Velocity.ToString() + "\n" +
		       "PlayerState : " + PlayerState.ToString() + "\n" +
		       "SpeedState : " + SpeedState.ToString() + "\n" +
		       "IsAlive : " + IsAlive.ToString() + "\n" +
		       "Effects : " + Effects.ToString() + "\n" +
		       "PlayerKickState :\n" + PlayerKickState.ToString();
	
	}
}
