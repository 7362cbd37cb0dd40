/*
 * Network kick-aim state carried inside each player snapshot: a kick state byte, a 2D direction, a
 * hole-hit flag, and the target ball's type and id. It serializes in full, is patched from a
 * PlayerKickStateDelta by mask bits, and is blended or predicted along with PlayerItemState. The
 * direction and hole flag only count while the kick state is KickAim.
 */
using LiteNetLib.Utils;
using UnityEngine;
public struct PlayerKickState{
    public byte KickState;
    public Vector2 Direction;
    public bool HitHole;
    public byte TargetBallType;
    public byte TargetBallId;
	
    #region Delta Reconstruct
	/// <summary>
	/// Changes the struct in place. A clear bit n means field n changed, and the direction's x and
	/// y have separate bits, 1 and 2.
	/// </summary>
	public void ReconstructState(PlayerKickStateDelta delta)
	{		
        if ((delta.nullableMask & 1<<0 ) == 0) 
        {
            KickState = delta.KickState;
        }
        if ((delta.nullableMask & 1<<1 ) == 0) 
        {
            Direction.x = delta.Direction.x;
        }
        if ((delta.nullableMask & 1<<2 ) == 0) 
        {
            Direction.y = delta.Direction.y;
        }
        if ((delta.nullableMask & 1<<3 ) == 0) 
        {
            HitHole = delta.HitHole;
        }
        if ((delta.nullableMask & 1<<4 ) == 0) 
        {
            TargetBallType = delta.TargetBallType;
        }
        if ((delta.nullableMask & 1<<5 ) == 0) 
        {
            TargetBallId = delta.TargetBallId;
        }
	}
	#endregion
	
	
	#region Serialize / Deserialize
	
	public static void Serialize (NetDataWriter writer, PlayerKickState variable)
	{
        writer.Put(variable.KickState); 
        // Full snapshots send the direction as floats, while deltas send it as hundredths.
        writer.Put(variable.Direction.x); 
        writer.Put(variable.Direction.y); 
        writer.Put(variable.HitHole); 
        writer.Put(variable.TargetBallType); 
        writer.Put(variable.TargetBallId); 
	}
	
	public static PlayerKickState Deserialize (NetDataReader reader)
	{
		var variable = new PlayerKickState();
        variable.KickState = (reader.GetByte()); 
        variable.Direction.x = (reader.GetFloat()); 
        variable.Direction.y = (reader.GetFloat()); 
        variable.HitHole = (reader.GetBool()); 
        variable.TargetBallType = (reader.GetByte()); 
        variable.TargetBallId = (reader.GetByte()); 
		
		return variable;
	}	
	#endregion

    /// <summary>
    /// KickState and the target come from newState. Direction and HitHole are filled only when
    /// newState is aiming; otherwise they stay zero and false. The direction is extrapolated only
    /// if oldState was aiming too: x going from 0.2 to 0.4 at factor 1 gives 0.6.
    /// </summary>
    public static PlayerKickState Extrapolate(PlayerKickState oldState, PlayerKickState newState, float factor)
    {
        var result = new PlayerKickState();
		result.KickState = newState.KickState;

		if (newState.KickState == (byte)KickStateValues.KickAim)
		{
			result.Direction = oldState.KickState == (byte)KickStateValues.KickAim ? newState.Direction + (newState.Direction - oldState.Direction) * factor : newState.Direction;
			result.HitHole = newState.HitHole;
		}

        result.TargetBallType = newState.TargetBallType;
        result.TargetBallId = newState.TargetBallId;
		return result;
    }

    /// <summary>
    /// Works like Extrapolate but keys on oldState: oldState's discrete values are kept, and the
    /// direction is lerped only while both states are aiming.
    /// </summary>
    public static PlayerKickState Interpolate(PlayerKickState oldState, PlayerKickState newState, float factor)
    {
        var result = new PlayerKickState();
		result.KickState = oldState.KickState;

		if (oldState.KickState == (byte)KickStateValues.KickAim)
		{
			result.Direction = newState.KickState == (byte)KickStateValues.KickAim ? Vector2.Lerp(oldState.Direction, newState.Direction, factor) : oldState.Direction;
			result.HitHole = oldState.HitHole;
		}
		result.TargetBallType = oldState.TargetBallType;
        result.TargetBallId = oldState.TargetBallId;
		return result;
    }
    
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
