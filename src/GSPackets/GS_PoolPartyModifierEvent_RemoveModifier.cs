/*
 * Removes the modifier of the given ModifierDataType from the entity with this id.
 */
namespace GSPackets
{
    public class GS_PoolPartyModifierEvent_RemoveModifier
    {
        public ModifierDataType Type { get; set; }
        public byte Id { get; set; }
    }
}
