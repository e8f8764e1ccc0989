/*
 * Serialized weights for the five volume kinds of one profile, looked up by VolumeId; each nested
 * set is created with the object and returned by reference, not copied.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.Volumes
{
    [Serializable]
    public class AllVolumesGraphicsData
    {
        /// <summary>
        /// Unity matches these fields by name, so renaming one loses its saved weight.
        /// </summary>
        [SerializeField] private VolumesGraphicsData day = new VolumesGraphicsData();
        [SerializeField] private VolumesGraphicsData night = new VolumesGraphicsData();
        [SerializeField] private VolumesGraphicsData eclipse = new VolumesGraphicsData();
        [SerializeField] private VolumesGraphicsData plague = new VolumesGraphicsData();
        [SerializeField] private VolumesGraphicsData cataclysm = new VolumesGraphicsData();

        public VolumesGraphicsData GetFor(VolumeId volumeId)
        {
            // Uses the same five ids as AllVolumesGraphics.GetFor; any other id throws
            // ArgumentOutOfRangeException.
            return volumeId switch
            {
                VolumeId.Day => day,
                VolumeId.Night => night,
                VolumeId.Eclipse => eclipse,
                VolumeId.Plague => plague,
                VolumeId.Cataclysm => cataclysm,
                _ => throw new ArgumentOutOfRangeException(nameof(volumeId), volumeId, null)
            };
        }
    }
}
