/*
 * Resets static state in four classes when disposed, through each class's own static Dispose or
 * Clear call, in the order shown.
 */
using System;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Pathfinding;
using Zenject;

namespace RALVALOR.Core.Installers
{
    public class StaticModelDisposer : IDisposable
    {
        public void Dispose()
        {
            ModificationsContext.Dispose();
            AStarPathfinder.Dispose();
            ModificationLocalizationExtensions.Dispose();
            ModificationPropertyValueClearing.Clear();
        }
    }
}
