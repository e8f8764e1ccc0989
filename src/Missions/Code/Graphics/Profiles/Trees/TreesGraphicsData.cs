/*
 * Serialized tree settings: a change mode and a tree type, both starting at zero; TreeType values
 * other than Normal or Dead make ShowInteractionVisualEffect throw.
 */
using System;
using RALVALOR.Core.Models.Graphics.Profiles.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.Trees
{
    [Serializable]
    public class TreesGraphicsData : GraphicsProfileDataEntry
    {
        [SerializeField] private GraphicsChangeMode changeMode;
        [SerializeField] private TreeType treeType;
        
        public GraphicsChangeMode ChangeMode => changeMode;
        public TreeType TreeType => treeType;
    }
}
