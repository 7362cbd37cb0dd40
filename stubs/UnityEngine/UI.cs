// Stand-in for the Unity engine's UI (UnityEngine.UI) and video (UnityEngine.Video) types: no drawing, only
// what the scripts set and read.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
    }
}
