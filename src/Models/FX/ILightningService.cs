/*
 * Tickable service that raises OnLightningStruck with a strike position.
 */
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.FX
{
    public delegate void LightningChangedHandler(Position position);
    
    public interface ILightningService : ITickable
    {
        event LightningChangedHandler OnLightningStruck;
    }
}
