/*
 * Shows or hides the goal highlight of the hole with this id.
 */
namespace GSPackets
{
    public class GS_Hole_GoalHighlight
    {
        public byte Id { get; set; }
        public bool Show { get; set; }
        
    }
}
