/*
 * A single-method seam that posts a Fabric Event and returns a boolean.
 */
using Fabric;

namespace RALVALOR.Core.Audio.Fabric
{
    public interface IFabricEventManagerWrapper
    {
        bool PostEvent(Event evt);
    }
}
