/*
 * Hot potato event that removes the potato modifier from the entity with this id.
 */
namespace GSPackets
{
    public class GS_HotPotato_RemoveModifier
    {
        public byte Id { get; set; }
    }
}
