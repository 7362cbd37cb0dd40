/*
 * Fieldless server message; its type alone carries the start request.
 */
namespace GSPackets
{
    public class GS_StartRequested
    {
        
    }
}
