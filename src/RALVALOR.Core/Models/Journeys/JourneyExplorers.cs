/*
 * Keeps averaged discontent and fear for the agents registered to a journey. Each value is
 * adjusted by a journey modifier offset and clamped to 0–100. OnChanged is raised after each
 * recalculation. Initialize recomputes both values on registration changes and only the matching
 * value when a modification collection changes. Disposing the returned composite ends all three
 * subscriptions. Tick recomputes both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings.Journeys;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;
using UniRx;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys
{
    public class JourneyExplorers : IJourneyExplorers
    {
        private readonly JourneyModifiers _modifiers;
        private readonly ModificationsContext _modificationsContext;

        public JourneyExplorers(
            IRegistration<Agent> registration,
            JourneyModifiers modifiers,
            ModificationsContext modificationsContext
        )
        {
            _modifiers = modifiers;
            _modificationsContext = modificationsContext;
            Registration = registration;
        }
        
        public event JourneyExplorersChangedHandler OnChanged;
        public IRegistration<Agent> Registration { get; }

        public IDisposable Initialize()
        {
            return new CompositeDisposable
            {
                Registration.OnChangedAsObservable().Subscribe(_ => UpdateStats()),
                _modifiers.DiscontentModifications.OnChangedAsObservable().Subscribe(_ => 
                {
                    CalculateDiscontent();
                }),
                _modifiers.FearModifications.OnChangedAsObservable().Subscribe(_ => 
                {
                    CalculateFear();
                }),
            };
        }

        public void Tick(Tick tick)
        {
            UpdateStats();
        }

        public void UpdateStats()
        {
            // Each call raises OnChanged twice, once per recalculated value.
            CalculateDiscontent();
            CalculateFear();
        }

        /// <summary>
        /// Cached until the next recalculation, and null while no agent is registered.
        /// </summary>
        public float? Discontent { get; private set; }

        private void CalculateDiscontent()
        {
            // An empty registration yields null rather than reaching Average, which would throw on
            // an empty sequence.
            if (Registration.Registrants.Count == 0)
            {
                Discontent = null;
            }
            else
            {
                // With agents at 40 and 80 and an offset of 50, the result is 60 + 50 = 110, which
                // is clamped to 100.
                _modificationsContext.Run(() =>
                {
                    Discontent = Mathf.Clamp(
                        Registration.Registrants.Select(agent => agent.Discontent.Value).Average() +
                        _modifiers.DiscontentOffset,
                        0,
                        100
                    );
                });
            }
            // Raised even when the value became null or did not change.
            OnChanged?.Invoke();
        }

        public IEnumerable<Modification> FearModifications => _modifiers.FearModifications.FindAllMatching(_modificationsContext);

        public float? Fear { get; private set; }

        private void CalculateFear()
        {
            if (Registration.Registrants.Count == 0)
            {
                Fear = null;
            }
            else
            {
                _modificationsContext.Run(() =>
                {
                    Fear = Mathf.Clamp(
                        Registration.Registrants.Select(agent => agent.Fear.Value).Average() +
                        _modifiers.FearOffset,
                        0,
                        100
                    );
                });
            }
            OnChanged?.Invoke();
        }

        public float? GetNeed(NeedType needType)
        {
            // Unlike Discontent and Fear, this applies no offset or clamp, caches nothing and
            // raises no event. It returns null when no agent is registered.
            return Registration.Registrants.Count == 0
                ? null
                : (float)Registration.Registrants.Select(agent => agent.Needs.ByType(needType).Value).Average();
        }

        public IEnumerable<Modification> DiscontentModifications =>
            _modifiers.DiscontentModifications.FindAllMatching(_modificationsContext);
    }
}
