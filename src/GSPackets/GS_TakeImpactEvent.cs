/*
 * Signals that the entity with the given id takes an impact.
 */
namespace GSPackets
{
    public class GS_TakeImpactEvent
    {
        public byte Id { get; set; }
    }
}
