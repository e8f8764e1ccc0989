/*
 * Carries a map shape's type, edge length and its two sector counts (per outpost quadrant and in
 * the center quadrant) as a serializable record for persistence. Unity writes and reads the
 * private SerializeField fields, and the read-only properties expose them unchanged.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;
using MapShapeType = RALVALOR.Core.Maps.Shapes.MapShapeType;

namespace RALVALOR.Core.Models.Maps
{
    [Serializable]
    public class MapShapeDto : IDto
    {
        [SerializeField] private MapShapeType type;
        [SerializeField] private int edgeLength;
        [SerializeField] private int numberOfSectorsPerOutpostQuadrant;
        [SerializeField] private int numbersOfSectorsInCenterQuadrant;

        public MapShapeDto(MapShapeType type, int edgeLength, int numberOfSectorsPerOutpostQuadrant,int numbersOfSectorsInCenterQuadrant)
        {
            this.type = type;
            this.edgeLength = edgeLength;
            this.numberOfSectorsPerOutpostQuadrant = numberOfSectorsPerOutpostQuadrant;
            this.numbersOfSectorsInCenterQuadrant = numbersOfSectorsInCenterQuadrant;
        }

        /// <summary>
        /// Leaves every field at its default, so a shape built this way has the enum's default
        /// type, zero edge length and zero sector counts until a serializer fills it.
        /// </summary>
        public MapShapeDto()
        {
        }

        public MapShapeType Type => type;
        public int EdgeLength => edgeLength;
        public int NumberOfSectorsPerOutpostQuadrant => numberOfSectorsPerOutpostQuadrant;
        public int NumbersOfSectorsInCenterQuadrant => numbersOfSectorsInCenterQuadrant;
    }
}
