/*
 * Models a reusable caravan that runs trades along a trade route and takes its passengers and
 * destination from CurrentTrade, so CurrentTrade must be set before Agents, Destination,
 * PrepareToMove or ToDto are used. Each leg goes from Preparing to WaitingForAgents, or straight
 * to Moving, in PrepareToMove, then to Moving in StartMoving and back to Preparing in StopMoving.
 * NextTradeStatus advances the trade and, at the destination delivery statuses, drops the
 * passengers there first.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Caravans.Trade;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.TradeRoutes;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Caravan
{
    public class TradeCaravan : Caravan, ITradeCaravan
    {
        public override CaravanType Type => CaravanType.Trade;
        public override event CaravanAgentsChangedHandler OnCaravanAgentsChanged;

        /// <summary>
        /// Same formula as the outpost caravan with trade values: a modifier of 0.1 and a balancing
        /// value of 1 give 1 - 0.1 + 1 = 1.9.
        /// </summary>
        public override float MovementTimeMultiplier => 1f - _modifiers.MovementTimeMultiplier + _balancing.MovementTime;

        public override int ExploreRadius => _balancing.ExploreRadius;

        private readonly TradeCaravanModifiers _modifiers;
        private readonly TradeCaravanBalancing _balancing;

        public ITradeRoute TradeRoute { get; set; }

        private ITrade _currentTrade;
        
        public ITrade CurrentTrade
        {
            get => _currentTrade;
            // Setting the trade raises both events, because the trade also decides which agents
            // ride.
            set
            {
                _currentTrade = value;
                
                OnCurrentTradeChanged?.Invoke(value); 
                OnCaravanAgentsChanged?.Invoke(Agents);
            }
        }
        
        public event CurrentTradeChangedHandler OnCurrentTradeChanged;

        public TradeCaravan(
            int id,
            QuadrantId startQuadrant,
            Position startPosition,
            Movement? currentMovement,
            IResourceStorage resourceStorage,
            ITorch torch,
            Ox ox,
            TradeCaravanModifiers modifiers,
            TradeCaravanBalancing balancing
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
            _modifiers = modifiers;
            _balancing = balancing;
        }

        public TradeCaravanDto ToDto()
        {
            return new TradeCaravanDto(
                Id,
                ResourceStorage.ToDto(),
                CurrentPosition.ToDto(),
                QuadrantId,
                new TradeDto(CurrentTrade),
                Status,
                CurrentMovement?.ToDto(),
                CurrentBehaviourStep,
                Ox.ToDto()
            );
        }
        
        public override IReadOnlyList<Agents.Agent> Agents => CurrentTrade.Passengers;
        public override QuadrantId Destination => CurrentTrade.Destination;

        public override void PrepareToMove()
        {
            if (Status != CaravanStatus.Preparing)
                throw new InvalidOperationException($"Can not prepare to move, status must be {CaravanStatus.Preparing}");

            // A trade without passengers skips waiting and goes straight to Moving.
            Status = Agents.Count > 0 ? CaravanStatus.WaitingForAgents : CaravanStatus.Moving;
            Agents.ForEach(agent =>
            {
                agent.CaravanToFollow = this;
                agent.UnassignFromBuilding();
            });
        }

        public override void StartMoving()
        {
            // Preparing is accepted too, so a caravan can start without PrepareToMove;
            // WaitingForAgents needs at least one agent.
            if (
                (Status == CaravanStatus.WaitingForAgents && Agents.Count > 0) ||
                Status == CaravanStatus.Preparing
            ) {
                Status = CaravanStatus.Moving;
                
                Agents.ForEach(agent => agent.Visibility.Hide());
            }
            else
            {
                throw new InvalidOperationException($"Can not start moving, status must be {CaravanStatus.WaitingForAgents} and there must be any agents (currently {Agents.Count}) or status must be {CaravanStatus.Preparing}");
            }
        }

        public void NextTradeStatus()
        {
            var status = CurrentTrade.Status;
            // Only the two destination delivery statuses unload passengers, and the event is
            // raised with Agents read after their removal.
            if (status == TradeStatus.DestinationDeliverAndLoadFood ||
                status == TradeStatus.DestinationDeliverAndLoadMaterials)
            {
                MakeAgentsLeave(Destination);
                OnCaravanAgentsChanged?.Invoke(Agents);
            }
            // The trade advances with this caravan's storage, after any passengers have left.
            CurrentTrade.NextStatus(ResourceStorage);
        }

        public void MakeAgentsLeave(QuadrantId quadrantId)
        {
            Agents.ForEach(agent => Leave(agent, quadrantId));
            // Agents leave before the passengers are removed, because Agents reads the trade's
            // passenger list.
            CurrentTrade.RemoveAllPassengers();
        }

        public override void StopMoving()
        {
            if (Status != CaravanStatus.Moving) throw new InvalidOperationException($"Can not stop moving, status must be {CaravanStatus.Moving}");

            // Returning to Preparing lets the next leg of the trade start again through
            // PrepareToMove.
            Status = CaravanStatus.Preparing;
        }
    }
}
