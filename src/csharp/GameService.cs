/*
 * Decides when a run ends and with which outcome. It watches agents disappearing and the
 * insane-agent count, and ends the run as lost when no agent is alive or every alive agent is
 * insane. EndRun ends it as given up. CheckWinCondition ends it as won once the tick round reaches
 * the configured game-over round. Each path sets SuccessStatus before GameStatus, so handlers of
 * the status change already read the final outcome.
 */
using System;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Serialization.Types;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.Game
{
    public class GameService :
        IGameService, IInitializable
    {
        private readonly IAgentService _agentService;
        
        private readonly Balancing _balancing;
        
        private readonly IAgentStatsService _agentStatsService;

        private GameStatus _status;

        [Inject]
        public GameService(
            IAgentService agentService,
            Balancing balancing,
            IAgentStatsService agentStatsService)
        {
            _agentService = agentService;
            _balancing = balancing;
            _agentStatsService = agentStatsService;
        }

        public void Initialize()
        {
            _agentService.OnAgentDisappearedAsObservable()
                .Subscribe(_ =>
                {
                    if (_agentService.AliveAgents.Count == 0)
                    {
                        LoseGame();
                    }

                    // With zero alive and zero insane agents this check also holds, so LoseGame
                    // runs twice. The event is still raised only once, because the GameStatus
                    // setter skips an unchanged status.
                    if (_agentStatsService.InsaneAgentsCount == _agentService.AliveAgents.Count)
                    {
                        LoseGame();
                    }
                })
                .AddToScene();

            _agentStatsService.OnInsaneAgentsCountChangedAsObservable()
                .Subscribe(insaneAgentCount =>
                {
                    // Compares against the alive count at that moment. For example, 3 insane of 3
                    // alive ends the run, while 2 of 3 does not.
                    if (insaneAgentCount == _agentService.AliveAgents.Count)
                    {
                        LoseGame();
                    }
                })
                .AddToScene();
        }

        public event GameStatusChangedHandler OnStatusChanged;

        public SuccessStatus SuccessStatus { get; private set; }

        public GameStatus GameStatus
        {
            get => _status;
            private set
            {
                // Assigning the current status again raises no event.
                var changed = _status != value; 
                _status = value;
                if (changed)
                {
                    OnStatusChanged?.Invoke(value);
                }
            }
        }

        public void EndRun()
        {
            SuccessStatus = SuccessStatus.GaveUp;
            GameStatus = Game.GameStatus.Over;
        }

        public void CheckWinCondition(Tick tick)
        {
            // For example, if GetGameOverInTicks returns 30, the run is won at the first checked
            // tick whose Round is 30 or more.
            if (tick.Round >= GameSettings.GetGameOverInTicks(_balancing))
            {
                SuccessStatus = SuccessStatus.Won;
                GameStatus = Game.GameStatus.Over;
            }
        }

        private void LoseGame()
        {
            SuccessStatus = SuccessStatus.Lost;
            GameStatus = Game.GameStatus.Over;
        }
    }
}
