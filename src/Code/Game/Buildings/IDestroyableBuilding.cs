/*
 * Combines the capabilities of a destroyable building and defaults CanBeDestroyed to true, which
 * implementers may override.
 */
using JetBrains.Annotations;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Buildings
{
public interface IDestroyableBuilding : IBuilding, ITickable, IPositionable, IPositionRestriction, IFocusable
{
    [PublicAPI] bool CanBeDestroyed => true;
}
}
