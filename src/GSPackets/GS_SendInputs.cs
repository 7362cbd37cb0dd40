/*
 * Client packet that wraps one TickInputs value for the game server.
 */
namespace GSPackets
{
    public class GS_SendInputs
    {
        public TickInputs TickInputs { get; set; }
    }
}
