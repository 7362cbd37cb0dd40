/*
 * Hot potato event that adds the potato modifier to the entity with this id.
 */
namespace GSPackets
{
    public class GS_HotPotato_AddModifier
    {
        public byte Id { get; set; }
    }
}
