/*
 * Holds physics tuning as an asset: stun and stand-up durations, speed tier thresholds, velocities
 * and decay timings, kick forces and velocities, aim-assist casts and friction. Its three helpers
 * scale a raw force into a percentage of devastatingVelocity.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "GamePhysicData", menuName = "PoolParty/Game/GamePhysic_Data")]
public class GamePhysicData : ScriptableObject
{
    public float minimumVelToBeStun;

    [Header("Stun Duration")]
    public float[] stunDurations;

    [Header("Player StandUp Duration")]
    public float[] standUpDurations;
    public float[] standUpDurationsAfterRoll;

    [Header("Speed")]
    public bool                         useUnstoppableSpeedState;

    public float                        regularMinimumVelocity;
    public float                        highMinimumVelocity;
    public float                        devestatingMinimumVelocity;

    public float                        regularVelocity;
    public float                        highVelocity;
    public float                        devestatingVelocity;

    public float                        unstoppableVelocity;

    public float                        durationRegular;
    public float                        durationHigh;
    public float                        durationDevestating;
    public float                        durationUnstoppable;

    public float                        durationDevestatingToHigh;
    public float                        durationHighToRegular;
    public float                        durationRegularToNone;
    public float                        durationUnstoppableToDevestating;

    [Header("Standing KickForce")]
    public float                        maxStandingKickForce;
    public float                        minStandingKickForce;

    [Header("Kick")]
    public float                        regularKickVelocity;
    public float                        highKickVelocity;
    public float                        devestatingKickVelocity;
    public float                        unstoppableKickVelocity;

    public int                          overchargeToUnstoppable;

    public float                        timeSlowOnHit;
    public List<float>                  interKickMultiplicator;

    [Header("Aim")]
    public float                        timeSlowOnAim;

    public int                          numberOfCastAimAssist;
    public LayerMask                    layerMaskAimAssist;
    public float                        angleOfCastAimAssist;

    [Header("Friction")]
    public float                        freezeFriction;

    /// <summary>
    /// Divides by twice devastatingVelocity. With devastatingVelocity at 20, a force of 20 gives 20
    /// / 40 * 100 = 50, half of what the wall helper returns for the same force. If
    /// devastatingVelocity is 0, the float division yields infinity or NaN rather than throwing.
    /// </summary>
    public float GetCollisionWithBallScaled(float force)
    {
        return force / (devestatingVelocity * 2.0f) * 100.0f;
    }
    /// <summary>
    /// There is no doubling here: a force of 20 against a devastatingVelocity of 20 gives 100, and
    /// faster impacts give more than 100.
    /// </summary>
    public float GetCollisionWithWallScaled(float force)
    {
        return force / (devestatingVelocity) * 100.0f;
    }

    /// <summary>
    /// Uses the same formula as the wall helper, so both return equal results for equal input.
    /// </summary>
    public float GetBallSpeedScaled(float force)
    {
        return force / (devestatingVelocity) * 100.0f;
    }
}
