// Stand-in for the Unity engine (UnityEngine): its asset types. Art is a blank placeholder; a Material
// keeps the shader properties that it is given.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Needs no shader here; Unity's constructors take a shader or a material.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetTexture(string propertyName, Texture value) => textures[propertyName] = value;
        public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out var value) ? value : null;

        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
        public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out var value) ? value : 0f;

        public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var value) ? value : default(Color);
    }

    public class Texture : Object
    {
    }

    /// <summary>
    /// Needs no size here, unlike Unity's, which takes a width and height.
    /// </summary>
    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AssetBundle : Object
    {
    }
}
