/*
 * Hot potato strike on the player with this id, with delayed death.
 */
namespace GSPackets
{
    using UnityEngine;
    public class GS_HotPotato_StrikeAndDelayDeath
    {
        public byte Id { get; set; }
    }
    
}
