/*
 * Compact network delta of a pickable's position and rotation. GetDelta compares two
 * PickableItemState values and sets one mask bit for each unchanged field. Serialize writes the
 * mask byte, then only the fields whose bit is clear, and Deserialize reads them back in that same
 * order. A set bit means the field is unchanged and holds no value, so the field stays 0 and
 * readers must check the mask.
 */
using LiteNetLib.Utils;
public struct PickableItemStateDelta{
    public float PositionX;
    public float PositionY;
    public float PositionZ;
    public float RotationX;
    public float RotationY;
    public float RotationZ;
	
	public byte nullableMask {get;private set;}
	/// <summary>
	/// GetDelta always sets bits 6 and 7, so this is false only when all six fields are unchanged.
	/// </summary>
	public bool HasChanged => nullableMask != 0b_1111_1111;
	
    #region Delta Gatherering
	public static PickableItemStateDelta GetDelta(PickableItemState oldState, PickableItemState newState)
	{		
        var delta = new PickableItemStateDelta();
	
        if ( MathUtils.ApproximatelyZero(newState.PositionX - oldState.PositionX) ) 
        {
            // Each bit is added at most once, so += works as a bitwise OR here.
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
        // The two unused bits are marked as unchanged, so an all-ones byte means nothing changed.
        delta.nullableMask += 1<<6;
        delta.nullableMask += 1<<7;
		
		return delta;
		
	}
	#endregion
	
	#region Serialize / Deserialize
	
	public static void Serialize (NetDataWriter writer, PickableItemStateDelta variable)
	{
		var nullableMask = variable.nullableMask;
		writer.Put(nullableMask);		
		
		if ((nullableMask & 1<<0 ) == 0) 
		{
        	// Positions are sent as hundredths in a short, truncated: 12.345 becomes 1234 and
        	// reads back as 12.34. A short covers -327.68 to 327.67.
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
        	// Rotations are sent as fiftieths: 90.03 becomes 4501 and reads back as 90.02.
        	writer.Put((short) (variable.RotationX * 50.0f)); 
		}		
		
		if ((nullableMask & 1<<4 ) == 0) 
		{
        	writer.Put((short) (variable.RotationY * 50.0f)); 
		}		
		
		if ((nullableMask & 1<<5 ) == 0) 
		{
        	writer.Put((short) (variable.RotationZ * 50.0f)); 
		}		
	}
	
	public static PickableItemStateDelta Deserialize (NetDataReader reader)
	{
		var variable = new PickableItemStateDelta();
		// The mask is read as one byte to match the single byte that Serialize writes.
		var nullableMask = reader.GetByte();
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
        	variable.RotationX = (reader.GetShort() / 50.0f); 
		}		
		
		if ((nullableMask & 1<<4 ) == 0) 
		{
        	variable.RotationY = (reader.GetShort() / 50.0f); 
		}		
		
		if ((nullableMask & 1<<5 ) == 0) 
		{
        	variable.RotationZ = (reader.GetShort() / 50.0f); 
		}		
		
		return variable;
	}	
	#endregion
	
}
