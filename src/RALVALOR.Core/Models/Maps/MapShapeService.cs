/*
 * Provides the map shape, built lazily from the map configuration unless Load has replaced it with
 * the saved shape. Save writes the current shape's DTO, creating it from configuration first if
 * nothing was built yet.
 */
using System;
using RALVALOR.Core.Maps;
using RALVALOR.Core.Maps.Shapes;
using RALVALOR.Core.Persistence;
using Zenject;

namespace RALVALOR.Core.Models.Maps
{
    public class MapShapeService : IMapShapeService, IPersistenceService
    {
        private readonly IMapShapeRepository _repository;
        private readonly MapConfiguration _mapConfiguration;
        private IMapShape _shape;

        [Inject]
        public MapShapeService(IMapShapeRepository repository, MapConfiguration mapConfiguration)
        {
            _repository = repository;
            _mapConfiguration = mapConfiguration;
        }

        public IMapShape Shape
        {
            get
            {
                if (_shape == null)
                {
                    // Only reached when neither Load nor an earlier access has set the shape;
                    // afterwards the same instance is returned.
                    _shape = CreateShape(_mapConfiguration.Shape, _mapConfiguration.Size,
                        _mapConfiguration.NumberOfSectorsPerOutpostQuadrant,
                        _mapConfiguration.NumberOfSectorsInCenterQuadrant);
                }

                return _shape;
            }
        }

        public void Save() => _repository.Save(Shape.ToDto());

        public void Load()
        {
            // The saved values win over the configuration, so a loaded game keeps the size and
            // sector counts it was saved with.
            var dto = _repository.FindOne().Value;
            _shape = CreateShape(dto.Type, dto.EdgeLength, dto.NumberOfSectorsPerOutpostQuadrant,
                dto.NumbersOfSectorsInCenterQuadrant);
        }

        private static IMapShape CreateShape(MapShapeType type, int edgeLength, int numberOfSectorsPerOutpostQuadrant,
            int numberOfSectorsInCenterQuadrant)
        {
            // Only SevenHexagonsShape is supported; any other type throws.
            return type switch
            {
                MapShapeType.SevenHexagonsShape => new SevenHexagonsShape(edgeLength, numberOfSectorsPerOutpostQuadrant,
                    numberOfSectorsInCenterQuadrant),
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
