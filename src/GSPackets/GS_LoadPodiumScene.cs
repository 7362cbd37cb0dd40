/*
 * Tells clients to load the podium scene, with player order given as bytes.
 */
namespace GSPackets
{
    public class GS_LoadPodiumScene
    {
        public byte[] Order { get; set; }
    }
}
