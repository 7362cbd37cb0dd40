/*
 * Gives the modifier of the given ModifierDataType to the entity with this id.
 */
namespace GSPackets
{
    public class GS_PoolPartyModifierEvent_AddModifier
    {
        public ModifierDataType Type { get; set; }
        public byte Id { get; set; }
    }
}
