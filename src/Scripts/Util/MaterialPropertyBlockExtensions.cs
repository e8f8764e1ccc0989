/*
 * Reads and writes per-renderer float, vector and texture overrides through a single shared
 * MaterialPropertyBlock. Every call clears that block, copies the renderer's current block into
 * it, then either reads from it or writes one value back. Because the existing block is copied
 * first, a set keeps the renderer's other overrides; a get falls back to the shared material when
 * the block lacks the property.
 */
using UnityEngine;

namespace RALVALOR.Core.Util
{
    public static class MaterialPropertyBlockExtensions
    {
        /// <summary>
        /// Reused across all calls, so no new block is allocated per call; each use must begin with
        /// GetInstance so values from an earlier renderer are dropped.
        /// </summary>
        private static readonly MaterialPropertyBlock Instance = new MaterialPropertyBlock();
        
        private static MaterialPropertyBlock GetInstance()
        {
            Instance.Clear();
            return Instance;
        }

        public static float GetMaterialFloat(this Renderer renderer, int nameID)
        {
            var propertyBlock = GetInstance();
            renderer.GetPropertyBlock(propertyBlock);
            if (propertyBlock.HasProperty(nameID)) return propertyBlock.GetFloat(nameID);

            // With no override on the renderer, the value shared by every renderer using this
            // material is returned.
            return renderer.sharedMaterial.GetFloat(nameID);
        }

        public static void SetMaterialFloat(this Renderer renderer, int nameID, float value)
        {
            var propertyBlock = GetInstance();
            renderer.GetPropertyBlock(propertyBlock);
            // Only this property changes; the rest of the copied block goes back unchanged, and
            // the shared material itself is not modified.
            propertyBlock.SetFloat(nameID, value);
            renderer.SetPropertyBlock(propertyBlock);
        }
        
        public static Vector4 GetMaterialVector(this Renderer renderer, int nameID)
        {
            var propertyBlock = GetInstance();
            renderer.GetPropertyBlock(propertyBlock);
            if (propertyBlock.HasProperty(nameID)) return propertyBlock.GetVector(nameID);

            return renderer.sharedMaterial.GetVector(nameID);
        }

        public static void SetMaterialVector(this Renderer renderer, int nameID, Vector4 value)
        {
            var propertyBlock = GetInstance();
            renderer.GetPropertyBlock(propertyBlock);
            propertyBlock.SetVector(nameID, value);
            renderer.SetPropertyBlock(propertyBlock);
        }
        
        public static void SetMaterialTexture(this Renderer renderer, int nameID, Texture value)
        {
            var propertyBlock = GetInstance();
            renderer.GetPropertyBlock(propertyBlock);
            propertyBlock.SetTexture(nameID, value);
            renderer.SetPropertyBlock(propertyBlock);
        }
    }
}
