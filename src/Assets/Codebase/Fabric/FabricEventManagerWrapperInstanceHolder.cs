/*
 * Publishes the injected wrapper through the static Instance so that static code such as
 * FabricEventManager can reach it. Instance is set in Initialize and cleared in Dispose, so it is
 * null outside that span.
 */
using Zenject;

namespace RALVALOR.Core.Audio.Fabric
{
    public class FabricEventManagerWrapperInstanceHolder : IInitializable, System.IDisposable
    {
        public static IFabricEventManagerWrapper Instance { get; private set; }
        
        private readonly IFabricEventManagerWrapper _fabricEventManagerWrapper;

        [Inject]
        public FabricEventManagerWrapperInstanceHolder(IFabricEventManagerWrapper fabricEventManagerWrapper) =>
            _fabricEventManagerWrapper = fabricEventManagerWrapper;

        public void Initialize()
        {
            Instance = _fabricEventManagerWrapper;
        }

        public void Dispose()
        {
            Instance = null;
        }
    }
}
