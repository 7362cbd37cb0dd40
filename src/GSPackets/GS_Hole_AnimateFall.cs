/*
 * Fall animation at a hole, with flags that choose camera and sound events.
 */
namespace GSPackets
{
    public class GS_Hole_AnimateFall
    {
        public byte HoleId { get; set; }
        public bool CameraEvent { get; set; }
        public bool SoundEvent { get; set; }
    }
}
