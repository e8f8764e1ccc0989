/*
 * Holds light intensity from four sources and reports their sum.
 */
namespace RALVALOR.Core.Models.Light {

    public class Lightable : ILightable {

        public int LightIntensity => FireLightIntensity + TorchLightIntensity + SunLightIntensity + TileLight;
        public int FireLightIntensity { get; set; }
        public int TorchLightIntensity { get; set; }
        public int SunLightIntensity  { get; set; }
        public int TileLight   { get; set; }
        
        /// <summary>
        /// The setters raise no event; call Commit after setting the parts so listeners are
        /// notified once.
        /// </summary>
        public void Commit() {
            OnLightIntensityChanged?.Invoke();
        }

        public event LightIntensityChangedHandler? OnLightIntensityChanged;

    }

}
