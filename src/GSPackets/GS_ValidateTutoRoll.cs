/*
 * Marks the tutorial roll step as done for the player with this id.
 */
namespace GSPackets
{
    public class GS_ValidateTutoRoll
    {
        public byte Id { get; set; }
    }
}
