/*
 * Forwards each event to Fabric's EventManager singleton and returns its boolean result.
 */
using Fabric;

namespace RALVALOR.Core.Audio.Fabric
{
    public class FabricEventManagerWrapper : IFabricEventManagerWrapper
    {
        public bool PostEvent(Event evt)
        {
            return EventManager.Instance.PostEvent(evt, false);
        }
    }
}
