/*
 * Per-field network delta between two PlayerItemState snapshots, split across two partial
 * declarations. GetDelta sets a 16-bit mask with one bit for each unchanged field. Serialize
 * writes the mask, then only the changed fields, and Deserialize reads them back in the same
 * order. PlayerItemState.ReconstructState then applies the fields whose bit is clear. All of these
 * share one bit layout that must stay in step: 0 to 5 position and rotation, 6 unused, 7 scale, 8
 * to 10 velocity, 11 player state, 12 speed state, 13 alive, 14 nested kick delta, 15 effects.
 */
using LiteNetLib.Utils;
using UnityEngine;
public partial struct PlayerItemStateDelta{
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
    public PlayerKickStateDelta PlayerKickStateDelta;
    public byte Effects;
	
	public ushort nullableMask {get;private set;}
	/// <summary>
	/// False only when all 16 bits are set, which means every field, the nested kick delta
	/// included, is unchanged.
	/// </summary>
	public bool HasChanged => nullableMask != 0b_1111_1111_1111_1111;
	
    #region Delta Gatherering
	/// <summary>
	/// A changed field gets the new value copied in, and an unchanged field only sets its bit.
	/// Example: if only VelocityY and Effects change, bits 9 and 15 stay clear and the mask is
	/// 0x7DFF.
	/// </summary>
	public static PlayerItemStateDelta GetDelta(PlayerItemState oldState, PlayerItemState newState)
	{		
        var delta = new PlayerItemStateDelta();
	
        // A float counts as unchanged when MathUtils.ApproximatelyZero accepts its difference. The
        // bytes and bools below use exact equality.
        if ( MathUtils.ApproximatelyZero(newState.PositionX - oldState.PositionX) ) 
        {
            delta.nullableMask += 1<<0;
        }
        else
        {
            delta.PositionX = newState.PositionX;
        }
        if ( MathUtils.ApproximatelyZero(newState.PositionY - oldState.PositionY) ) 
        {
            delta.nullableMask += 1<<1;
        }
        else
        {
            delta.PositionY = newState.PositionY;
        }
        if ( MathUtils.ApproximatelyZero(newState.PositionZ - oldState.PositionZ) ) 
        {
            delta.nullableMask += 1<<2;
        }
        else
        {
            delta.PositionZ = newState.PositionZ;
        }
        if ( MathUtils.ApproximatelyZero(newState.RotationX - oldState.RotationX) ) 
        {
            delta.nullableMask += 1<<3;
        }
        else
        {
            delta.RotationX = newState.RotationX;
        }
        if ( MathUtils.ApproximatelyZero(newState.RotationY - oldState.RotationY) ) 
        {
            delta.nullableMask += 1<<4;
        }
        else
        {
            delta.RotationY = newState.RotationY;
        }
        if ( MathUtils.ApproximatelyZero(newState.RotationZ - oldState.RotationZ) ) 
        {
            delta.nullableMask += 1<<5;
        }
        else
        {
            delta.RotationZ = newState.RotationZ;
        }
        // Bit 6 has no field and is always set, so it never blocks HasChanged and never causes a
        // write.
        delta.nullableMask += 1<<6;
        if ( MathUtils.ApproximatelyZero(newState.Scale - oldState.Scale) ) 
        {
            delta.nullableMask += 1<<7;
        }
        else
        {
            delta.Scale = newState.Scale;
        }
        if ( MathUtils.ApproximatelyZero(newState.VelocityX - oldState.VelocityX) ) 
        {
            delta.nullableMask += 1<<8;
        }
        else
        {
            delta.VelocityX = newState.VelocityX;
        }
        if ( MathUtils.ApproximatelyZero(newState.VelocityY - oldState.VelocityY) ) 
        {
            delta.nullableMask += 1<<9;
        }
        else
        {
            delta.VelocityY = newState.VelocityY;
        }
        if ( MathUtils.ApproximatelyZero(newState.VelocityZ - oldState.VelocityZ) ) 
        {
            delta.nullableMask += 1<<10;
        }
        else
        {
            delta.VelocityZ = newState.VelocityZ;
        }
        if ( newState.PlayerState.Equals(oldState.PlayerState) ) 
        {
            delta.nullableMask += 1<<11;
        }
        else
        {
            delta.PlayerState = newState.PlayerState;
        }
        if ( newState.SpeedState.Equals(oldState.SpeedState) ) 
        {
            delta.nullableMask += 1<<12;
        }
        else
        {
            delta.SpeedState = newState.SpeedState;
        }
        if ( newState.IsAlive.Equals(oldState.IsAlive) ) 
        {
            delta.nullableMask += 1<<13;
        }
        else
        {
            delta.IsAlive = newState.IsAlive;
        }
		// The nested delta is computed first. Its own HasChanged decides bit 14, and it is stored
		// only when something in it changed.
		var differencePlayerKickStateDelta =  PlayerKickStateDelta.GetDelta(oldState.PlayerKickState, newState.PlayerKickState);
        if ( !differencePlayerKickStateDelta.HasChanged) 
        {
            delta.nullableMask += 1<<14;
        }
        else
        {
            delta.PlayerKickStateDelta = differencePlayerKickStateDelta;
        }
        if ( newState.Effects.Equals(oldState.Effects) ) 
        {
            delta.nullableMask += 1<<15;
        }
        else
        {
            delta.Effects = newState.Effects;
        }
		
		return delta;
		
	}
	#endregion
	
	#region Serialize / Deserialize
	
	public static void Serialize (NetDataWriter writer, PlayerItemStateDelta variable)
	{
		var nullableMask = variable.nullableMask;
		// The mask goes out as a two-byte ushort, and Deserialize reads it back with GetUShort.
		writer.Put(nullableMask);		
		
		if ((nullableMask & 1<<0 ) == 0) 
		{
        	// Position goes as hundredths truncated to a short, as in the full snapshot.
        	writer.Put((short) (variable.PositionX * 100.0f)); 
		}		
		
		if ((nullableMask & 1<<1 ) == 0) 
		{
        	writer.Put((short) (variable.PositionY * 100.0f)); 
		}		
		
		if ((nullableMask & 1<<2 ) == 0) 
		{
        	writer.Put((short) (variable.PositionZ * 100.0f)); 
		}		
		
		if ((nullableMask & 1<<3 ) == 0) 
		{
        	// Rotations go as full floats here, unlike positions, so they keep full precision.
        	writer.Put(variable.RotationX); 
		}		
		
		if ((nullableMask & 1<<4 ) == 0) 
		{
        	writer.Put(variable.RotationY); 
		}		
		
		if ((nullableMask & 1<<5 ) == 0) 
		{
        	writer.Put(variable.RotationZ); 
		}		
		
		if ((nullableMask & 1<<7 ) == 0) 
		{
        	// Scale goes as hundredths in a short here, while the full snapshot uses a byte, so a
        	// delta can carry a scale above 2.55: 3.0 becomes 300.
        	writer.Put((short) (variable.Scale * 100.0f)); 
		}		
		
		if ((nullableMask & 1<<8 ) == 0) 
		{
        	writer.Put((short) (variable.VelocityX * 100.0f)); 
		}		
		
		if ((nullableMask & 1<<9 ) == 0) 
		{
        	writer.Put((short) (variable.VelocityY * 100.0f)); 
		}		
		
		if ((nullableMask & 1<<10 ) == 0) 
		{
        	writer.Put((short) (variable.VelocityZ * 100.0f)); 
		}		
		
		if ((nullableMask & 1<<11 ) == 0) 
		{
        	writer.Put(variable.PlayerState); 
		}		
		
		if ((nullableMask & 1<<12 ) == 0) 
		{
        	writer.Put(variable.SpeedState); 
		}		
		
		if ((nullableMask & 1<<13 ) == 0) 
		{
        	writer.Put(variable.IsAlive); 
		}		
		
		if ((nullableMask & 1<<14 ) == 0) 
		{
        	// Writes the nested delta, with its own mask byte, inline in this packet.
        	PlayerKickStateDelta.Serialize(writer, variable.PlayerKickStateDelta); 
		}		
		
		if ((nullableMask & 1<<15 ) == 0) 
		{
        	writer.Put(variable.Effects); 
		}		
	}
	
	/// <summary>
	/// Must follow Serialize's order and field widths exactly, or every later field in the packet
	/// is misread.
	/// </summary>
	public static PlayerItemStateDelta Deserialize (NetDataReader reader)
	{
		var variable = new PlayerItemStateDelta();
		// Fields whose bit is set stay at 0 or false, and only the mask tells which values are
		// real.
		var nullableMask = reader.GetUShort();
		variable.nullableMask = nullableMask;
		
		if ((nullableMask & 1<<0 ) == 0) 
		{
        	variable.PositionX = (reader.GetShort() / 100.0f); 
		}		
		
		if ((nullableMask & 1<<1 ) == 0) 
		{
        	variable.PositionY = (reader.GetShort() / 100.0f); 
		}		
		
		if ((nullableMask & 1<<2 ) == 0) 
		{
        	variable.PositionZ = (reader.GetShort() / 100.0f); 
		}		
		
		if ((nullableMask & 1<<3 ) == 0) 
		{
        	variable.RotationX = (reader.GetFloat()); 
		}		
		
		if ((nullableMask & 1<<4 ) == 0) 
		{
        	variable.RotationY = (reader.GetFloat()); 
		}		
		
		if ((nullableMask & 1<<5 ) == 0) 
		{
        	variable.RotationZ = (reader.GetFloat()); 
		}		
		
		if ((nullableMask & 1<<7 ) == 0) 
		{
        	variable.Scale = (reader.GetShort() / 100.0f); 
		}		
		
		if ((nullableMask & 1<<8 ) == 0) 
		{
        	variable.VelocityX = (reader.GetShort() / 100.0f); 
		}		
		
		if ((nullableMask & 1<<9 ) == 0) 
		{
        	variable.VelocityY = (reader.GetShort() / 100.0f); 
		}		
		
		if ((nullableMask & 1<<10 ) == 0) 
		{
        	variable.VelocityZ = (reader.GetShort() / 100.0f); 
		}		
		
		if ((nullableMask & 1<<11 ) == 0) 
		{
        	variable.PlayerState = (reader.GetByte()); 
		}		
		
		if ((nullableMask & 1<<12 ) == 0) 
		{
        	variable.SpeedState = (reader.GetByte()); 
		}		
		
		if ((nullableMask & 1<<13 ) == 0) 
		{
        	variable.IsAlive = (reader.GetBool()); 
		}		
		
		if ((nullableMask & 1<<14 ) == 0) 
		{
        	variable.PlayerKickStateDelta = PlayerKickStateDelta.Deserialize(reader); 
		}		
		
		if ((nullableMask & 1<<15 ) == 0) 
		{
        	variable.Effects = (reader.GetByte()); 
		}		
		
		return variable;
	}	
	#endregion
	
}
public partial struct PlayerItemStateDelta{
	
	
	/// <summary>
	/// Vector views over the raw fields for debugging. Unchanged fields read as 0 here.
	/// </summary>
	public Vector3 Position => new Vector3(PositionX, PositionY, PositionZ);
	public Quaternion Rotation => Quaternion.Euler(RotationX, RotationY, RotationZ);
	public Vector3 LocalScale => new Vector3(Scale, Scale, Scale);
	public Vector3 Velocity => new Vector3(VelocityX, VelocityY, VelocityZ);

	/// <summary>
	/// Prints every field, including the zeros of unchanged ones, with the nested kick delta last.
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
		       "PlayerKickState :\n" + PlayerKickStateDelta.ToString();
	
	}
}
