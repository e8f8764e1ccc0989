/*
 * Models a caravan that carries a fixed group of agents and its resources to one destination
 * quadrant, then either waits for a fire at an outpost or dissolves. Status goes from Preparing to
 * WaitingForAgents in PrepareToMove, to Moving in StartMoving, and in StopMoving either to
 * WaitingForFire or into FinalDestinationReached, which destroys the caravan.
 * InitializeDependencies must be called for fire placements to move the status on to MovingToFire.
 * Each agent's IsAssignedToOutpostCaravan flag is set on construction and cleared on final
 * arrival, so an agent rides one outpost caravan at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Balancings.Caravans.Outpost;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using UniRx;

namespace RALVALOR.Core.Models.Caravan
{
    public class OutpostCaravan : Caravan, IOutpostCaravan
    {
        public override CaravanType Type => CaravanType.Outpost;
        /// <summary>
        /// Add and remove discard the handler, so subscribing to this event has no effect and
        /// OnAgentsChangedAsObservable on an outpost caravan only yields its starting list.
        /// </summary>
        public override event CaravanAgentsChangedHandler OnCaravanAgentsChanged
        {
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// Starts from 1, subtracts the modifier and adds the balancing value: a modifier of 0.2
        /// and a balancing value of 0.5 give 1 - 0.2 + 0.5 = 1.3.
        /// </summary>
        public override float MovementTimeMultiplier => 1f - _modifiers.MovementTimeMultiplier + _balancing.MovementTime;
        public override IReadOnlyList<Agents.Agent> Agents => _agents;
        public override QuadrantId Destination { get; }
        private readonly List<Agents.Agent> _agents;
        private readonly Func<QuadrantId, IResourceStorage> _targetResourceStorageFunc;

        private readonly OutpostCaravanBalancing _balancing;
        private readonly OutpostCaravanModifiers _modifiers;

        [CanBeNull]
        public Position FirePosition { get; private set; }

        public override int ExploreRadius => _balancing.ExploreRadius;
        
        public OutpostCaravan(
            int id,
            QuadrantId startQuadrant,
            Position startPosition,
            Movement? currentMovement,
            QuadrantId destination,
            IList<Agents.Agent> agents,
            IResourceStorage resourceStorage,
            ITorch torch,
            Ox ox,
            Func<QuadrantId, IResourceStorage> targetResourceStorageFunc,
            OutpostCaravanBalancing balancing,
            OutpostCaravanModifiers modifiers
        ) : base(
            id,
            startQuadrant,
            startPosition,
            currentMovement,
            resourceStorage,
            torch,
            ox,
            balancing,
            modifiers
        ) {
            Destination = destination;
            // Copies the given list, so later changes to the caller's list do not change the
            // passengers.
            _agents = agents.ToList();
            InitializeAgents();

            _targetResourceStorageFunc = targetResourceStorageFunc;
            _balancing = balancing;
            _modifiers = modifiers;
        }

        private void InitializeAgents()
        {
            foreach (var agent in _agents)
            {
                // An agent already flagged for an outpost caravan is rejected, so one agent cannot
                // be carried by two outpost caravans.
                if (agent.IsAssignedToOutpostCaravan)
                {
                    throw new ArgumentException($"Passenger {agent} is already assigned to an outpost caravan");
                }

                agent.IsAssignedToOutpostCaravan = true;
            }
        }

        public void InitializeDependencies(
            IObservable<IBuilding> outpostFirePlacedInQuadrant
        ) {
            // The subscription is tied to the scene through AddToScene rather than to this
            // caravan.
            outpostFirePlacedInQuadrant
                .Subscribe(OnOutpostFirePlacedInQuadrant)
                .AddToScene();
        }

        public void TransferResourcesToStorage(QuadrantId quadrantId)
        {
            ResourceStorage.TransferAllResourcesTo(_targetResourceStorageFunc(quadrantId));
        }

        public override void PrepareToMove()
        {
            // Calls outside Preparing are ignored, whereas StartMoving and StopMoving throw on a
            // wrong status.
            if (Status != CaravanStatus.Preparing) return;

            Status = CaravanStatus.WaitingForAgents;
            Agents.ForEach(agent =>
            {
                // Agents are told to follow this caravan and freed from their buildings before it
                // can start.
                agent.CaravanToFollow = this;
                agent.UnassignFromBuilding();
            });
        }

        public override void StartMoving()
        {
            if (Status == CaravanStatus.WaitingForAgents)
            {
                Status = CaravanStatus.Moving;
                
                Agents.ForEach(agent => agent.Visibility.Hide());
            }
            else
            {
                throw new InvalidOperationException($"Can not start moving, status must be {CaravanStatus.WaitingForAgents}");
            }
        }
    
        public override void StopMoving()
        {
            if (Status != CaravanStatus.Moving) throw new InvalidOperationException($"Can not stop moving, status must be {CaravanStatus.Moving}");

            // Resources go to the storage that the target function returns for Destination,
            // whichever branch follows.
            TransferResourcesToStorage(Destination);

            if (Destination.IsOutpostQuadrant())
            {
                // At an outpost quadrant the caravan stays alive and waits for a fire; anywhere
                // else the journey ends here.
                SignalArrival();
                Status = CaravanStatus.WaitingForFire;
            }
            else
            {
                FinalDestinationReached(Destination);
            }
        }

        /// <summary>
        /// Agents are saved by id, the current quadrant as the from quadrant and Destination as the
        /// to quadrant.
        /// </summary>
        public OutpostCaravanDto ToDto() => new OutpostCaravanDto(
            Id,
            ResourceStorage.ToDto(),
            Agents.Select(a => a.Id).ToList(),
            CurrentPosition.ToDto(),
            QuadrantId,
            Destination,
            Status,
            CurrentMovement?.ToDto(),
            CurrentBehaviourStep,
            Ox.ToDto()
        );

        public void FinalDestinationReached(QuadrantId finalQuadrantId)
        {
            // Agents leave at the given quadrant first; the check below then throws if any
            // passenger's outpost flag was already cleared.
            Agents.ForEach(agent => Leave(agent, finalQuadrantId));
            
            foreach (var passenger in _agents)
            {
                if (!passenger.IsAssignedToOutpostCaravan)
                {
                    throw new ArgumentException($"Passenger {passenger} is no longer assigned to an outpost caravan");
                }

                passenger.IsAssignedToOutpostCaravan = false;
            }

            Destroy();
            // Agents still holds the passengers while Destroy runs; the list is emptied only
            // afterwards.
            _agents.Clear();
        }

        private void OnOutpostFirePlacedInQuadrant(IBuilding building)
        {
            // Picks one random position at distance 2 from the fire building's centre as the spot
            // to move to.
            FirePosition = building.Center.AtDistance(2).TakeRandomOne();
            Status = CaravanStatus.MovingToFire;
        }
    }
}
