/*
 * Marks the tutorial kick step as done for the player with this id.
 */
namespace GSPackets
{
    public class GS_ValidateTutoKick
    {
        public byte Id { get; set; }
    }
}
