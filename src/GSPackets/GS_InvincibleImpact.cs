/*
 * Impact on an invincible target; IsPlayer says whether Id is a player.
 */
namespace GSPackets
{
    public class GS_InvincibleImpact
    {
        public byte Id { get; set; }
        public bool IsPlayer { get; set; }
    }
}
