/*
 * Modifier notice for a player id: the ModifierDataType plus a Gain flag.
 */
namespace GSPackets
{
    public class GS_PlayerModifierCanvas_ModifierMessage
    {
        public byte Id { get; set; }
        public ModifierDataType Type { get; set; }
        public bool Gain { get; set; }
    }
}
