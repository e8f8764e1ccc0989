/*
 * Serialized tile look: a change mode, an HDR color without alpha that defaults to white, a fade
 * the Inspector limits to 0–1, and a contrast that defaults to 1.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.Tiles
{
    [Serializable]
    public class TilesGraphicsData : GraphicsProfileDataEntry
    {
        [SerializeField] private GraphicsChangeMode changeMode;
        
        [Header("Colors")]
        [ColorUsage(false, true)]
        [SerializeField] private Color color = new Color(1f, 1f, 1f);

        /// <summary>
        /// Range only constrains the Inspector slider; values set in other ways are not clamped by
        /// this class.
        /// </summary>
        [Range(0.0f, 1.0f)]
        [SerializeField] private float fade;
        
        [SerializeField] private float contrast = 1f;
        
        public GraphicsChangeMode ChangeMode => changeMode;
        
        public Color Color => color;
        public float Fade => fade;
        public float Contrast => contrast;
    }
}
