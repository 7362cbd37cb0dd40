/*
 * Client menu input flags for right, left and confirmation buttons.
 */
namespace GSPackets
{
    public class GS_InputsMenu
    {
        public bool Right { get; set; }

        public bool Left { get; set; }

        public bool Confirmation { get; set; }
    }
}
