/*
 * Holds a count for each resource type for a trade. It has exact and clamped add and remove calls,
 * CanAdd and CanRemove checks, and an event that carries the changed set. Single-unit changes are
 * the default amount.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings.TradeRoutes;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.TradeRoutes
{
    public delegate void TradeResourcesChangedHandler(ITradeResources tradeResources);
    
    public interface ITradeResources
    {
        event TradeResourcesChangedHandler OnTradeResourcesChanged;
        IDictionary<ResourceType, int> Resources { get; }
        void Add(ResourceType resourceType, int amount = 1);
        /// <summary>
        /// Unlike Add and Remove, AddUpTo and RemoveUpTo require an amount and have no default.
        /// </summary>
        void AddUpTo(ResourceType resourceType, int amount);
        int Amount(ResourceType resourceType);
        void Remove(ResourceType resourceType, int amount = 1);
        void RemoveUpTo(ResourceType resourceType, int amount);
        bool CanAdd(ResourceType resourceType, int amount = 1);
        bool CanRemove(ResourceType resourceType, int amount = 1);
        bool Any { get; }
        void Initialize(TradeResourcesBalancing balancing, TradeResourcesModifiers modifiers);
    }
}
