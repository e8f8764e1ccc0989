/*
 * Supplies a resource bundle through IResources, defaulting to 100 wood, 100 food and 20 stone.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Quadrants
{
    [Serializable]
    public class ResourcesToUnlockQuadrant : IResources
    {
        [SerializeField] private int wood = 100;
        [SerializeField] private int food = 100;
        [SerializeField] private int stone = 20;
        
        public float Amount(ResourceType type)
        {
            // Any ResourceType other than the three listed returns 0, so those types cost nothing.
            return type switch
            {
                ResourceType.Wood => wood,
                ResourceType.Stone => stone,
                ResourceType.Food => food,
                _ => 0
            };
        }
    }
}
