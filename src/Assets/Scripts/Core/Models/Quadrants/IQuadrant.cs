/*
 * One map quadrant with a status, its resources split into discovered and undiscovered ones, an
 * exploration rate, immigration, and the tick at which it was unlocked. Outpost setup is exposed
 * as two actions, paying the cost and preparing, then sending the caravan, each with its own
 * readiness flag. The influence, resources and exploration rate involved are exposed alongside
 * these actions. Events report general changes, changes to discoverable resources, and status
 * changes.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants.Immigration;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Quadrants
{
    public interface IQuadrant
    {
        event QuadrantChangedHandler OnChanged;
        event DiscoverableResourceChangedHandler OnDiscoverableResourceChanged;
        event StatusChangedHandler OnStatusChanged;

        QuadrantId Id { get; }

        void PayCostAndPrepareToSetup();
        void SendOutpostCaravan();

        /// <summary>
        /// checkPreconditions defaults to true; passing false requests an unlock without those
        /// checks.
        /// </summary>
        void Unlock(bool checkPreconditions = true);

        void Destroy();

        int InfluenceToSendOutpostCaravan { get; }
        IResources ResourcesForOutpostCaravan { get; }
        bool CanSetupForOutpostCaravan { get; }
        bool CanSendOutpostCaravan { get; }

        float ExplorationRate { get; }
        float ExplorationRateToSetupOutpost { get; }
        /// <summary>
        /// Reports whether the exploration rate has reached ExplorationRateToSetupOutpost.
        /// </summary>
        bool ExplorationRateFulfilled { get; }

        bool EnoughResourcesToSetupOutpost { get; }

        QuadrantStatus Status { get; }

        IEnumerable<ResourceType> Resources { get; }
        IEnumerable<ResourceType> DiscoveredResources { get; }
        IEnumerable<ResourceType> UndiscoveredResources { get; }

        int TickUnlocked { get; }

        IQuadrantImmigration Immigration { get; }
    }
}
