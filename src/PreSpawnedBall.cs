using UnityEngine;

/// <summary>
/// Component that marks an object as a pre-spawned ball of a given type, optionally random.
/// </summary>
public class PreSpawnedBall : MonoBehaviour
{
    public PreSpawnBallType type;
    public bool isRandomBall = false;
}
