/*
 * Hot potato event that starts a new strike timer with a float delay.
 */
namespace GSPackets
{
    using UnityEngine;
    public class GS_HotPotato_StartNewStrikeTimer
    {
        public float Delay { get; set; }
    }
}
