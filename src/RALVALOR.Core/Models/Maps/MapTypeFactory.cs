/*
 * Creates the map implementation chosen by MapConfiguration.MapType, resolving it from the Zenject
 * container so its dependencies are injected.
 */
using System;
using RALVALOR.Core.Maps;
using Zenject;

namespace RALVALOR.Core.Models.Maps
{
    public class MapTypeFactory : IFactory<IMap>
    {
        private readonly MapConfiguration _mapConfiguration;
        private readonly DiContainer _container;

        [Inject]
        public MapTypeFactory(MapConfiguration mapConfiguration, DiContainer container)
        {
            _mapConfiguration = mapConfiguration;
            _container = container;
        }

        /// <summary>
        /// Each map type must be bound in the container, or Resolve fails; an unlisted MapType
        /// value throws ArgumentOutOfRangeException.
        /// </summary>
        public IMap Create() =>
            _mapConfiguration.MapType switch
            {
                MapType.PlaygroundMap => _container.Resolve<PlaygroundMap>(),
                MapType.GameplayMap => _container.Resolve<GameplayMap>(),
                MapType.LateGameMap => _container.Resolve<LateGameMap>(),
                MapType.BalancingMap => _container.Resolve<BalancingMap>(),
                MapType.GeneratedMap => _container.Resolve<GeneratedMap>(),
                _ => throw new ArgumentOutOfRangeException()
            };
    }
}
