/*
 * Serializable settings for a map's type, biome, size, shape, sector counts, agent count, starting
 * resources and exploration around the centre. The private [SerializeField] fields and their
 * initial values are what Unity serializes, and the properties expose them read-only except for
 * the agent count.
 */
using System;
using RALVALOR.Core.Maps.Shapes;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Maps
{
    [Serializable]
    public class MapConfiguration
    {
        [SerializeField] private MapType mapType;
        [SerializeField] private Biome biome = Biome.Fertile;
        [SerializeField] private int size = 29;
        [SerializeField] private int numberOfSectorsPerOutpostQuadrant = 12;
        [SerializeField] private int numberOfSectorsInCenterQuadrant = 24;
        /// <summary>
        /// Radius for ExploreAreaAroundCenter; positions it reaches outside the map shape are
        /// skipped there.
        /// </summary>
        [SerializeField] private int radiusToExploreAroundCenter = 10;
        [SerializeField] private bool exploreCenterQuadrant;
        [SerializeField] private MapShapeType shape = MapShapeType.SevenHexagonsShape;
        [SerializeField] private int numberOfAgents = 10;
        /// <summary>
        /// Map.CreateInitialStateAsync adds this to the centre resource account at startup.
        /// </summary>
        [SerializeField] private ResourcesToStartWith resourcesToStartWith = new();

        public ResourcesToStartWith ResourcesToStartWith => resourcesToStartWith;

        public int Size => size;
        public int NumberOfSectorsPerOutpostQuadrant => numberOfSectorsPerOutpostQuadrant;
        public int NumberOfSectorsInCenterQuadrant => numberOfSectorsInCenterQuadrant;

        public int RadiusToExploreAroundCenter => radiusToExploreAroundCenter;

        public bool ExploreCenterQuadrant => exploreCenterQuadrant;
        public MapShapeType Shape => shape;
        /// <summary>
        /// The only property with a setter, so the agent count can be changed at runtime;
        /// PlaceAgents reads it when the agents are placed.
        /// </summary>
        public int NumberOfAgents
        {
            get => numberOfAgents;
            set => numberOfAgents = value;
        }

        public MapType MapType => mapType;
        public Biome Biome => biome;
    }
}
