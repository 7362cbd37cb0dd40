/*
 * Player spawn from a spawner, naming both the spawner id and the player id.
 */
namespace GSPackets
{
    public class GS_SpawnerPlayerSpawn
    {
        public byte SpawnerId { get; set; }
        public byte PlayerId { get; set; }
    }
}
