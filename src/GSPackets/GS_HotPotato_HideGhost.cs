/*
 * Fieldless hot potato event; its arrival alone hides the ghost.
 */
namespace GSPackets
{
    public class GS_HotPotato_HideGhost
    {
    }
}
