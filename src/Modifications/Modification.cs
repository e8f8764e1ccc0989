/*
 * Holds one effect on a named property: a lazily evaluated value, its effect type and trend, and
 * up to eight kinds of restriction on where it applies. The constructor copies each restriction
 * array into its own set or list, so later changes to the caller's arrays do not reach it. Matches
 * checks a context against the first restriction kind present, in a fixed order. Stack chains
 * another value function onto the current one so that added effects read as one sum. HasEffect
 * evaluates the value to tell whether it changes anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.Modifications
{
    public class Modification
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(Modification));

        private readonly ISet<BuildingType> _assignedBuildingRestrictions;
        private readonly ISet<PhilosophyType> _philosophicalGroups;
        private readonly ISet<int> _agentIds;
        /// <summary>
        /// A negative journey id means no journey restriction; HasRestrictions and Matches both
        /// test for zero or more.
        /// </summary>
        private readonly int _journeyId;
        /// <summary>
        /// The type of the modified property, read only by SupportsStacking to keep bool properties
        /// from being stacked.
        /// </summary>
        private readonly Type _type;

        public Modification(object id, object ignoreIfActive, string propertyName, Type type, IModifierId modifierId, ModificationEffectType effectType,
            ModificationEffectTrend effectTrend, Func<object> value, int[] agentIds, PhilosophyType[] philosophyTypes, BuildingType[] assignedBuildingRestrictions,
            int journeyId, QuadrantId[] quadrantRestrictions, WaterLevel[] waterLevelRestrictions, FactionType[] factionRestrictions,
            AgentEmploymentType[] employmentRestrictions)
        {
            _type = type;
            _journeyId = journeyId;
            ModifierId = modifierId;
            _agentIds = new HashSet<int>(agentIds);
            _philosophicalGroups = new HashSet<PhilosophyType>(philosophyTypes);
            _assignedBuildingRestrictions = new HashSet<BuildingType>(assignedBuildingRestrictions);
            QuadrantRestrictions = new List<QuadrantId>(quadrantRestrictions);
            Id = id;
            IgnoreIfActive = ignoreIfActive;
            PropertyName = propertyName;
            EffectType = effectType;
            EffectTrend = effectTrend;
            Value = value;
            WaterLevelRestrictions = new List<WaterLevel>(waterLevelRestrictions);
            FactionRestrictions = new List<FactionType>(factionRestrictions);
            EmploymentRestrictions = new List<AgentEmploymentType>(employmentRestrictions);
        }

        public object Id { get; }
        public object IgnoreIfActive { get; }
        public string PropertyName { get; }
        public IModifierId ModifierId { get; }
        public ModificationEffectType EffectType { get; }
        public ModificationEffectTrend EffectTrend { get; }

        /// <summary>
        /// The setter is private so that only Stack can replace the value function with a chained
        /// one.
        /// </summary>
        public Func<object> Value { get; private set; }
        public IList<WaterLevel> WaterLevelRestrictions { get; }
        public IList<FactionType> FactionRestrictions { get; }
        public IList<AgentEmploymentType> EmploymentRestrictions { get; }

        /// <summary>
        /// Enabling effects carry no value; every other effect type does.
        /// </summary>
        public bool HasValue => EffectType != ModificationEffectType.Enabling;

        public bool HasRestrictions => _agentIds.Count > 0 || _journeyId >= 0
           || _philosophicalGroups.Count > 0 || _assignedBuildingRestrictions.Count > 0 || QuadrantRestrictions.Count > 0
           || WaterLevelRestrictions.Count > 0 || FactionRestrictions.Count > 0 || EmploymentRestrictions.Count > 0;

        /// <summary>
        /// Stack can only add ints or floats, so bool properties are excluded, and so is any
        /// modification that has a restriction of any kind.
        /// </summary>
        public bool SupportsStacking => typeof(bool) != _type && !HasRestrictions;

        public IList<QuadrantId> QuadrantRestrictions { get; }

        public bool HasEffect
        {
            get
            {
                // The value function runs on every read, so the answer can change as the state it
                // reads changes. A zero int or float means no effect, while any bool, even false,
                // counts as an effect; any other type throws.
                var resolvedValue = Value.Invoke();
                var value = resolvedValue switch
                {
                    int intValue => intValue != 0,
                    float floatValue => floatValue != 0,
                    bool => true,
                    _ => throw new ArgumentException("Only int, float and bool are supported")
                };
                return value;
            }
        }

        public void Stack(Func<object> value)
        {
            // The current function is captured before Value is replaced; otherwise the new lambda
            // would call itself. For example, a value of 2 stacked with () => 3 then yields 5.
            // Mixing int and float passes here and throws only when the value is evaluated.
            var previousValue = Value;
            Value = () =>
            {
                var firstValue = previousValue();
                var secondValue = value();
                return (firstValue, secondValue) switch
                {
                    (int first, int second) => (object) (first + second),
                    (float first, float second) => first + second,
                    _ => throw new ArgumentException("Only int and float are supported")
                };
            };
        }

        public bool Matches(ModificationsContext context)
        {
            // With this flag set, only unrestricted modifications match and every other context
            // field is ignored.
            if (context is {WithoutAnyRestrictions: true})
            {
                return !HasRestrictions;
            }

            // Only the first restriction kind present decides the result, in this order: agents,
            // journey, philosophy, building, quadrant, water, faction, employment. A modification
            // limited to agents {4} and to some quadrant matches agent 4 in any quadrant. Under
            // any restriction, a null context logs a warning and fails.
            if (_agentIds.Count > 0)
            {
                if (context == null)
                {
                    ContextNotSet($"Agents={string.Join(",", _agentIds)}");
                    return false;
                }

                bool contains = _agentIds.Contains(context.AgentId);
                return contains;
            }

            if (_journeyId >= 0)
            {
                if (context == null)
                {
                    ContextNotSet($"Journey={_journeyId}");
                    return false;
                }

                bool equals = _journeyId == context.JourneyId;
                return equals;
            }

            if (_philosophicalGroups.Count > 0)
            {
                if (context == null)
                {
                    ContextNotSet($"Philosophical Groups={string.Join(",", _philosophicalGroups)}");
                    return false;
                }

                // Membership in any one of the listed groups is enough.
                bool any = _philosophicalGroups.Any(context.IsAtLeastMember);
                return any;
            }

            if (_assignedBuildingRestrictions.Count > 0)
            {
                if (context == null)
                {
                    ContextNotSet($"Assigned Buildings={string.Join(",", _assignedBuildingRestrictions)}");
                    return false;
                }

                // An agent with no assigned building never matches a building restriction.
                if (context.AssignedBuilding.IsEmpty)
                {
                    return false;
                }

                bool contains = _assignedBuildingRestrictions.Contains(context.AssignedBuilding.Value);
                return contains;
            }

            if (QuadrantRestrictions.Count > 0)
            {
                if (context == null)
                {
                    ContextNotSet($"Quadrants={string.Join(",", QuadrantRestrictions)}");
                    return false;
                }

                bool contains = QuadrantRestrictions.Contains(context.QuadrantId);
                return contains;
            }

            if (WaterLevelRestrictions.Count > 0)
            {
                if (context == null)
                {
                    ContextNotSet($"Water Levels={string.Join(",", WaterLevelRestrictions)}");
                    return false;
                }

                bool contains = WaterLevelRestrictions.Contains(context.WaterLevel);
                return contains;
            }

            if (FactionRestrictions.Count > 0)
            {
                if (context == null)
                {
                    ContextNotSet($"Factions={string.Join(",", FactionRestrictions)}");
                    return false;
                }

                // The context may carry several factions, and one overlap with the restriction
                // list is enough.
                bool any = context.FactionTypes.Any(f => FactionRestrictions.Contains(f));
                return any;
            }

            if (EmploymentRestrictions.Count > 0)
            {
                if (context == null)
                {
                    ContextNotSet($"Employment={string.Join(",", EmploymentRestrictions)}");
                    return false;
                }

                bool contains = EmploymentRestrictions.Contains(context.EmploymentType);
                return contains;
            }

            // With no restrictions a modification matches every context, including null.
            return true;
        }

        private void ContextNotSet(string restriction)
        {
            Logger.LogWarning("Context is not set even though restrictions are present: " + restriction);
        }
    }
}
