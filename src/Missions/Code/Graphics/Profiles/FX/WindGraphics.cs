/*
 * Copies wind strength from its data and raises OnStrengthChanged on both Initialize and Update,
 * even when the value is unchanged; WindGraphicsExtensions filters repeats for observable
 * subscribers.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles.FX
{
    public class WindGraphics : GraphicsProfileEntry<WindGraphicsData>
    {
        public event WindStrengthChangedHandler OnStrengthChanged;
        
        public float Strength { get; private set; }
        
        public override void Initialize(WindGraphicsData data)
        {
            Strength = data.Strength;
            OnStrengthChanged?.Invoke(Strength);
        }
        
        public override void Update(WindGraphicsData data)
        {
            Strength = data.Strength;
            OnStrengthChanged?.Invoke(Strength);
        }
    }
}
