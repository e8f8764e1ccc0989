using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles
{
    // this is the data recognised by Unity Inspector for serialisation into the .Asset for modification
    [Serializable] 
    public abstract class GraphicsProfileDataEntry : IGraphicsProfileDataEntry
    {
        [SerializeField] 
        public bool active;
        
        public bool Active => active;
    }
}
