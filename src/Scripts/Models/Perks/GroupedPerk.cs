/*
 * Combines several perks that share a definition type into one perk, and builds those groups from
 * a flat list of perks. GroupByType splits perks by Definition.Type, passes a lone perk through
 * unchanged and wraps any larger group in a GroupedPerk. A group takes its definition, id,
 * restrictions and modifications from its first member. It applies modifications to every member
 * and reports the longest remaining active time among them. A change on any member is raised again
 * with the group as the sender.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util;
using UniRx;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks
{
    public class GroupedPerk : IGroupedPerk
    {
        private readonly IList<IPerk> _perks;
        private readonly IPerk _perk;

        public GroupedPerk(IList<IPerk> perks)
        {
            _perks = perks;
            // Throws on an empty list; GroupByType only builds a group from two or more perks.
            _perk = _perks[0];
            foreach (var perk in _perks)
            {
                // Each member gets a handler that holds this group, and nothing here removes it.
                perk.OnChanged += _ => OnChanged?.Invoke(this);
            }
        }
        public int Count => _perks.Count;
        public IEnumerable<Modifications.IModifications> Modifications => _perk.Modifications;

        public void ApplyModification()
        {
            foreach (var perk in _perks)
            {
                perk.ApplyModification();
            }
        }
        public event PerkChangedHandler OnChanged;

        public IPerkDefinition Definition => _perk.Definition;
        public Optional<int> ActiveTimeLeft
        {
            get
            {
                // int.MinValue marks "no member has a time". For members with 5, empty and 12 the
                // result is 12; if all are empty the result is empty.
                var max = int.MinValue;
                foreach (var perk in _perks)
                {
                    if (perk.ActiveTimeLeft.IsPresent)
                    {
                        max = Mathf.Max(max, perk.ActiveTimeLeft.Value);
                    }
                }

                if (max == int.MinValue)
                {
                    return Optional.Empty<int>();
                }
                return Optional.Of(max);
            }
        }

        public ISet<int> AgentIdRestrictions => _perk.AgentIdRestrictions;
        public ISet<PhilosophyType> PhilosophicalGroupRestrictions => _perk.PhilosophicalGroupRestrictions;
        public ISet<BuildingType> AssignedBuildingRestrictions => _perk.AssignedBuildingRestrictions;
        public int Id => _perk.Id;
    }

    public static class PerkExtensions
    {
        public static System.IObservable<IPerk> OnChangedAsObservable(this IPerk perk)
        {
            // StartWith sends the perk once as soon as a subscriber attaches, then again on each
            // OnChanged.
            return UniRx.Observable.FromEvent<PerkChangedHandler, IPerk>(
                    h => (p => { h(p); }),
                    h => perk.OnChanged += h,
                    h => perk.OnChanged -= h)
                .StartWith(perk);
        }


        public static IEnumerable<IPerk> GroupByType(this IEnumerable<IPerk> perks)
        {
            // Runs lazily, so each enumeration builds new GroupedPerk instances with new event
            // handlers. GroupBy gives the groups in the order each type first appears.
            foreach (var perkGroup in perks.GroupBy(perk => perk.Definition.Type))
            {
                var perkList = perkGroup.ToList();
                if (perkList.Count == 1)
                {
                    yield return perkList[0];
                }
                else
                {
                    yield return new GroupedPerk(perkList);
                }
            }
        }
    }
}
