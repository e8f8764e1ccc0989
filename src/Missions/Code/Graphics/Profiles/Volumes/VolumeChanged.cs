/*
 * Immutable pair of a volume id and a weight; Deconstruct lets callers write var (id, weight) =
 * change to unpack both in one step.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles.Volumes
{
    public readonly struct VolumeChange
    {
        public VolumeId VolumeId { get; }
        public float Weight { get; }
        
        public VolumeChange(VolumeId volumeId, float weight)
        {
            VolumeId = volumeId;
            Weight = weight;
        }

        public void Deconstruct(out VolumeId volumeId, out float weight)
        {
            volumeId = VolumeId;
            weight = Weight;
        }
    }
}
