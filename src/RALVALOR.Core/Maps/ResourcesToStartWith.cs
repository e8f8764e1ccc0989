/*
 * Holds the starting amounts of eight resource types as Unity-serialized private fields, so they
 * can be edited in the inspector while staying private. Amount reads them through IResources and
 * Set writes them. Any other resource type reads as 0 and cannot be stored.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Maps
{
    [Serializable]
    public class ResourcesToStartWith : IResources
    {
        [SerializeField]
        private int wood;

        [SerializeField]
        private int food;

        [SerializeField]
        private int stone;

        [SerializeField]
        private int influence;

        [SerializeField]
        private int researchPoints;

        [SerializeField]
        private int yellowMedicine;

        [SerializeField]
        private int redMedicine;

        [SerializeField]
        private int greenMedicine;

        /// <summary>
        /// The stored ints are widened to float. Any type without a field, such as Meat, returns 0.
        /// </summary>
        public float Amount(ResourceType type) => type switch
        {
            ResourceType.Wood => wood,
            ResourceType.Stone => stone,
            ResourceType.Food => food,
            ResourceType.Influence => influence,
            ResourceType.ResearchPoints => researchPoints,
            ResourceType.YellowMedicine => yellowMedicine,
            ResourceType.RedMedicine => redMedicine,
            ResourceType.GreenMedicine => greenMedicine,
            _ => 0
        };

        /// <summary>
        /// Each of the eight stored types overwrites its field. No range check is made, so negative
        /// amounts are stored as given.
        /// </summary>
        public void Set(ResourceType resourceType, int amount)
        {
            switch (resourceType)
            {
                case ResourceType.Wood:
                    wood = amount;
                    break;
                case ResourceType.Food:
                    food = amount;
                    break;
                case ResourceType.Stone:
                    stone = amount;
                    break;
                case ResourceType.Influence:
                    influence = amount;
                    break;
                case ResourceType.ResearchPoints:
                    researchPoints = amount;
                    break;
                case ResourceType.YellowMedicine:
                    yellowMedicine = amount;
                    break;
                case ResourceType.RedMedicine:
                    redMedicine = amount;
                    break;
                case ResourceType.GreenMedicine:
                    greenMedicine = amount;
                    break;
                // These types have no field, so setting them does nothing and Amount keeps
                // returning 0 for them.
                case ResourceType.LogOfWood:
                case ResourceType.Crop:
                case ResourceType.Meat:
                case ResourceType.Toad:
                case ResourceType.Mushroom:
                case ResourceType.Poppy:
                case ResourceType.RedSpiritualPoints:
                case ResourceType.YellowSpiritualPoints:
                case ResourceType.GreenSpiritualPoints:
                case ResourceType.CopperOre:
                case ResourceType.Copper:
                case ResourceType.Relic:
                    break;
                // Only reached by a value outside the listed cases, such as a ResourceType member
                // added later or an int cast to the enum.
                default:
                    throw new ArgumentOutOfRangeException(nameof(resourceType), resourceType, null);
            }
        }
    }
}
