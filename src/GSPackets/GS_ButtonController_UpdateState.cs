/*
 * Pressed state for the button with the given id.
 */
namespace GSPackets
{
    public class GS_ButtonController_UpdateState
    {
        public byte Id { get; set; }
        public bool Pressed { get; set; }
    }
}
