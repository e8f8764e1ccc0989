/*
 * Gives tutorial steps a way to watch building counts by type. The concrete class passes each
 * request on to a function supplied at construction, so it holds no counts of its own.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using UniRx;

namespace RALVALOR.Core.Models.Tutorials
{
    public interface ITutorialContext
    {
        IObservable<int> GetBuildingsCount(BuildingType type);
    }

    public class TutorialContext : ITutorialContext
    {
        /// <summary>
        /// Called on every GetBuildingsCount request; the observable it returns is passed back
        /// unchanged.
        /// </summary>
        private readonly Func<BuildingType, IObservable<int>> _buildingCountFunc;

        public TutorialContext(Func<BuildingType, IObservable<int>> buildingCountFunc)
        {
            _buildingCountFunc = buildingCountFunc;
        }
        
        public IObservable<int> GetBuildingsCount(BuildingType type)
        {
            return _buildingCountFunc(type);
        }
    }
}
