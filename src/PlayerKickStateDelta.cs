/*
 * Per-field delta of PlayerKickState, used as the nested bit-14 part of PlayerItemStateDelta.
 * GetDelta sets one mask bit for each unchanged field. Serialize writes the mask byte, then only
 * the changed fields, Deserialize reads them back in that order, and
 * PlayerKickState.ReconstructState applies them. Bits: 0 kick state, 1 and 2 direction x and y, 3
 * hole flag, 4 ball type, 5 ball id, with 6 and 7 always set.
 */
using LiteNetLib.Utils;
using UnityEngine;
public struct PlayerKickStateDelta{
    public byte KickState;
    public Vector2 Direction;
    public bool HitHole;
    public byte TargetBallType;
    public byte TargetBallId;
	
	/// <summary>
	/// A public field, unlike the private-set property in the other deltas. A set bit means that
	/// field is unchanged and holds no value.
	/// </summary>
	public byte nullableMask;
	/// <summary>
	/// False only when all eight bits are set, so a nested delta equal to its old state is left out
	/// of the player delta.
	/// </summary>
	public bool HasChanged => nullableMask != 0b_1111_1111;
	
    #region Delta Gatherering
	public static PlayerKickStateDelta GetDelta(PlayerKickState oldState, PlayerKickState newState)
	{		
        var delta = new PlayerKickStateDelta();
	
        if ( newState.KickState.Equals(oldState.KickState) ) 
        {
            delta.nullableMask += 1<<0;
        }
        else
        {
            delta.KickState = newState.KickState;
        }
        // Direction components are compared with MathUtils.ApproximatelyZero on their difference,
        // and the other fields are compared exactly.
        if ( MathUtils.ApproximatelyZero(newState.Direction.x - oldState.Direction.x) ) 
        {
            delta.nullableMask += 1<<1;
        }
        else
        {
            delta.Direction.x = newState.Direction.x;
        }
        if ( MathUtils.ApproximatelyZero(newState.Direction.y - oldState.Direction.y) ) 
        {
            delta.nullableMask += 1<<2;
        }
        else
        {
            delta.Direction.y = newState.Direction.y;
        }
        if ( newState.HitHole.Equals(oldState.HitHole) ) 
        {
            delta.nullableMask += 1<<3;
        }
        else
        {
            delta.HitHole = newState.HitHole;
        }
        if ( newState.TargetBallType.Equals(oldState.TargetBallType) ) 
        {
            delta.nullableMask += 1<<4;
        }
        else
        {
            delta.TargetBallType = newState.TargetBallType;
        }
        if ( newState.TargetBallId.Equals(oldState.TargetBallId) ) 
        {
            delta.nullableMask += 1<<5;
        }
        else
        {
            delta.TargetBallId = newState.TargetBallId;
        }
        delta.nullableMask += 1<<6;
        delta.nullableMask += 1<<7;
		
		return delta;
		
	}
	#endregion
	
	#region Serialize / Deserialize
	
	public static void Serialize (NetDataWriter writer, PlayerKickStateDelta variable)
	{
		var nullableMask = variable.nullableMask;
		writer.Put(nullableMask);		
		
		if ((nullableMask & 1<<0 ) == 0) 
		{
        	writer.Put(variable.KickState); 
		}		
		
		if ((nullableMask & 1<<1 ) == 0) 
		{
        	// Direction goes as hundredths in a short, truncated: 0.707 becomes 70 and reads back
        	// as 0.7.
        	writer.Put((short) (variable.Direction.x * 100.0f)); 
		}		
		
		if ((nullableMask & 1<<2 ) == 0) 
		{
        	writer.Put((short) (variable.Direction.y * 100.0f)); 
		}		
		
		if ((nullableMask & 1<<3 ) == 0) 
		{
        	writer.Put(variable.HitHole); 
		}		
		
		if ((nullableMask & 1<<4 ) == 0) 
		{
        	writer.Put(variable.TargetBallType); 
		}		
		
		if ((nullableMask & 1<<5 ) == 0) 
		{
        	writer.Put(variable.TargetBallId); 
		}		
	}
	
	public static PlayerKickStateDelta Deserialize (NetDataReader reader)
	{
		var variable = new PlayerKickStateDelta();
		// Reads the single mask byte written by Serialize. Skipped fields stay at their defaults.
		var nullableMask = reader.GetByte();
		variable.nullableMask = nullableMask;
		
		if ((nullableMask & 1<<0 ) == 0) 
		{
        	variable.KickState = (reader.GetByte()); 
		}		
		
		if ((nullableMask & 1<<1 ) == 0) 
		{
        	variable.Direction.x = (reader.GetShort() / 100.0f); 
		}		
		
		if ((nullableMask & 1<<2 ) == 0) 
		{
        	variable.Direction.y = (reader.GetShort() / 100.0f); 
		}		
		
		if ((nullableMask & 1<<3 ) == 0) 
		{
        	variable.HitHole = (reader.GetBool()); 
		}		
		
		if ((nullableMask & 1<<4 ) == 0) 
		{
        	variable.TargetBallType = (reader.GetByte()); 
		}		
		
		if ((nullableMask & 1<<5 ) == 0) 
		{
        	variable.TargetBallId = (reader.GetByte()); 
		}		
		
		return variable;
	}	
	#endregion
	
    /// <summary>
    /// Debug dump in which unchanged fields show as defaults.
    /// </summary>
    public override string ToString()
	{
		return 
			   string.Empty + 
			   "KickState : " + KickState.ToString() + "\n" +
			   "Direction : " + Direction.ToString() + "\n" +
			   "HitHole : " + HitHole.ToString() + "\n" +
			   "TargetBallType : " + TargetBallType.ToString() + "\n" +
		       "TargetBallId : " + TargetBallId.ToString();
	
	}
}
