/*
 * Shows or hides the flag of the hole with the given id.
 */
namespace GSPackets
{
    public class GS_Hole_ShowFlag
    {
        public byte Id { get; set; }
        public bool Show { get; set; }
    }
}
