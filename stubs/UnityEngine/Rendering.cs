// Stand-in for UnityEngine's rendering types (Unity engine, the renderer is not rebuilt): inert holders of values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
        public static Camera main { get; set; }
    }

    public class Animator : Behaviour
    {
    }

    public class Material : Object
    {
        private readonly MaterialPropertyBlock _values = new MaterialPropertyBlock();

        public float GetFloat(int nameID) => _values.GetFloat(nameID);
        public Vector4 GetVector(int nameID) => _values.GetVector(nameID);
    }

    public class Renderer : Component
    {
        private readonly MaterialPropertyBlock _block = new MaterialPropertyBlock();

        public Material sharedMaterial { get; set; } = new Material();

        public void GetPropertyBlock(MaterialPropertyBlock properties) => properties.CopyFrom(_block);
        public void SetPropertyBlock(MaterialPropertyBlock properties) => _block.CopyFrom(properties);
    }

    public class MaterialPropertyBlock
    {
        private readonly Dictionary<int, object> _values = new Dictionary<int, object>();

        public bool HasProperty(int nameID) => _values.ContainsKey(nameID);
        public float GetFloat(int nameID) => _values.TryGetValue(nameID, out var value) && value is float f ? f : 0f;
        public Vector4 GetVector(int nameID) => _values.TryGetValue(nameID, out var value) && value is Vector4 v ? v : Vector4.zero;
        public void SetFloat(int nameID, float value) => _values[nameID] = value;
        public void SetVector(int nameID, Vector4 value) => _values[nameID] = value;
        public void SetTexture(int nameID, Texture value) => _values[nameID] = value;
        public void Clear() => _values.Clear();

        internal void CopyFrom(MaterialPropertyBlock other)
        {
            _values.Clear();
            foreach (var pair in other._values)
                _values[pair.Key] = pair.Value;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }
}
