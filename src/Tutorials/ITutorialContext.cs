/*
 * Gives tutorial conditions an observable count of the buildings of a given type.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Tutorials.Conditions;

namespace RALVALOR.Core.Models.Tutorials
{
    public interface ITutorialContext
    {
        IObservable<int> GetBuildingsCount(BuildingType type);
    }
}
