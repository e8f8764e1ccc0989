/*
 * Runtime weight for one volume: Initialize always stores the weight and raises
 * OnIntensityInitialized, while Update raises OnIntensityChanged only when the weight differs
 * exactly.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles.Volumes
{
    public class VolumesGraphics : GraphicsProfileEntry<VolumesGraphicsData>
    {
        public event VolumeChangedHandler OnIntensityChanged; 
        public event VolumeChangedHandler OnIntensityInitialized;

        public float Weight { get; private set; }
    
        public override void Initialize(VolumesGraphicsData data)
        {
            Weight = data.Weight;
            OnIntensityInitialized?.Invoke(data.Weight);
        }
        
        public override void Update(VolumesGraphicsData data)
        {
            // Example: with 0.5 stored, data of 0.5 does nothing, while data of 0.75 sets Weight
            // to 0.75 and then raises OnIntensityChanged(0.75).
            this.UpdateAndEmitEvent(Weight, data.Weight, v => Weight = v, v => OnIntensityChanged?.Invoke(v));
        }
    }
}
