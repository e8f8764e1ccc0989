/*
 * Keeps one selected agent in step with the Selected tag. Adding that tag to any active agent
 * selects it. Removing the selected agent from the active agents clears the selection.
 * SetSelection moves the tag from the old agent to the new one and raises OnAgentSelected only
 * when the selection really changes. Initialize must run before the tag subscriptions have any
 * effect.
 */
using System.Linq;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.Agents
{
    public class SelectedAgentService : ISelectedAgentService, IInitializable
    {
        private readonly IAgentService _agentService;

        private Agent _selectedAgent;

        public event AgentSelectedHandler OnAgentSelected;

        [Inject]
        public SelectedAgentService(IAgentService agentService)
        {
            _agentService = agentService;
        }

        public Optional<Agent> SelectedAgent => Optional.Of(_selectedAgent);

        public void Initialize()
        {
            _agentService.ActiveAgents
                .Observe(agent => agent.Tags.OnTagAddedAsObservable()
                    .Where(tag => tag == Tag.Selected)
                    .Select(_ => agent))
                .Subscribe(SetSelection)
                .AddToScene();

            _agentService.ActiveAgents
                .ObserveRemove()
                .Subscribe(removed =>
                {
                    if (removed.Value.Equals(_selectedAgent))
                    {
                        ClearSelection();
                    }
                })
                .AddToScene();
        }

        public void ClearSelection()
        {
            SetSelection(null);
        }

        public void SelectNext()
        {
            SelectWithOffset(1);
        }

        public void SelectPrevious()
        {
            SelectWithOffset(-1);
        }

        public KeyCode SelectNextHotKey => KeyCode.K;

        public KeyCode SelectPreviousHotKey => KeyCode.J;

        private void SelectWithOffset(int offset)
        {
            if (_selectedAgent == null)
            {
                return;
            }

            var agents = _agentService.ActiveAgents.ToList();
            // Wraps around in both directions. For example, with 3 agents, the selected one at
            // index 0 and offset -1, the result is (0 - 1 + 3) % 3 = 2, the last agent. If the
            // selected agent is no longer listed, IndexOf gives -1, so offset 1 picks index 0.
            var index = (agents.IndexOf(_selectedAgent) + offset + agents.Count) % agents.Count;
            SetSelection(agents[index]);
        }

        private void SetSelection(Agent value)
        {
            var oldValue = _selectedAgent;

            if (Equals(value, oldValue))
            {
                return;
            }

            oldValue?.Tags.Remove(Tag.Selected);
            // The field is assigned before the tag is added. A SetSelection call that comes back
            // from the tag-added subscription with the same agent therefore stops at the equality
            // check.
            _selectedAgent = value;
            value?.Tags.Add(Tag.Selected);

            OnAgentSelected?.Invoke(SelectedAgent);
        }
    }
}
