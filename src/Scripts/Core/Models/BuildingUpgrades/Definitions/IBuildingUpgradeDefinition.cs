/*
 * Describes one upgrade: its type, category and tier, how many times it can be unlocked, the
 * upgrade types it requires, and its costs. Apply and GetModifications both take a Modifiers
 * object; the second returns a sequence of IModifications.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Tiers;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.BuildingUpgrades.Definitions
{
  public interface IBuildingUpgradeDefinition
  {
    BuildingUpgradeType Type { get; }
    BuildingUpgradeCategory Category { get; }
    int TimesUnlockable { get; }
    TierId Tier { get; }
    IList<BuildingUpgradeType> Requires { get; }
    IResources Costs { get; }
    void Apply(Modifiers modifiers);
    IEnumerable<IModifications> GetModifications(Modifiers modifiers);
  }
}
