/*
 * Declares a contract that exposes a list of buildings to place.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Buildings.BuildingsToPlace
{
    public interface IBuildingToPlaceService
    {
        IList<IBuildingToPlace> Buildings { get; }
    }
}
