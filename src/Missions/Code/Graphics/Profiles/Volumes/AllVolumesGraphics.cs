/*
 * Owns one VolumesGraphics per VolumeId, created with this object and never replaced, so
 * subscriptions taken on an instance from GetFor stay valid; the ids match
 * AllVolumesGraphicsData.GetFor.
 */
using System;

namespace RALVALOR.Core.Models.Graphics.Profiles.Volumes
{
    public class AllVolumesGraphics
    {
        private readonly VolumesGraphics _day = new VolumesGraphics();
        private readonly VolumesGraphics _night = new VolumesGraphics();
        private readonly VolumesGraphics _eclipse = new VolumesGraphics();
        private readonly VolumesGraphics _plague = new VolumesGraphics();
        private readonly VolumesGraphics _cataclysm = new VolumesGraphics();

        public VolumesGraphics GetFor(VolumeId volumeId)
        {
            // Any id outside these five throws, so a new VolumeId needs its own field and case
            // here.
            return volumeId switch
            {
                VolumeId.Day => _day,
                VolumeId.Night => _night,
                VolumeId.Eclipse => _eclipse,
                VolumeId.Plague => _plague,
                VolumeId.Cataclysm => _cataclysm,
                _ => throw new ArgumentOutOfRangeException(nameof(volumeId), volumeId, null)
            };
        }
    }
}
