/*
 * Holds one journey event authored as a Unity asset: its id, background, selection weight, enabled
 * flag and option definitions, all read through the event definition interface.
 */
using System.Collections.Generic;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Models.Journeys.Events.Options;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events
{
    [CreateAssetMenu(fileName = "JourneyEvent", menuName = "RALVALOR/Journey/Event", order = 0)]
    public class JourneyEventDefinition : ScriptableObject, IJourneyEventDefinition
    {
        [SerializeField] private JourneyEventId id;

        [SerializeField] private Backgrounds.BackgroundId background;

        [SerializeField] private int weight;
        /// <summary>
        /// New assets start enabled, and IsEnabled reports this flag.
        /// </summary>
        [SerializeField] private bool enabled = true;

        [SerializeField] private List<JourneyEventOptionDefinition> options = new();

        public JourneyEventId Id => id;
        public Backgrounds.BackgroundId Background => background;
        public int Weight => weight;
        public bool IsEnabled => enabled;
        /// <summary>
        /// Returns the serialized list itself without copying, typed as the option interface.
        /// </summary>
        public IEnumerable<IJourneyEventOptionDefinition> Options => options;
    }
}
