/*
 * Ball spawn from a spawner, with ball type and owner given as bytes.
 */
namespace GSPackets
{
    public class GS_SpawnerBallSpawn
    {
        public byte SpawnerId { get; set; }
        public byte BallType { get; set; }
        public byte OwnerId { get; set; }
    }
}
