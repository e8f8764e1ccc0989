/*
 * Base for serializable achievement definitions. It carries an inspector-editable Enabled flag
 * that defaults to on. The type argument supplies ServiceType, the service class that runs the
 * definition's unlock logic.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions
{
    [Serializable]
    public abstract class AchievementDefinition<TService> : IAchievementDefinition<TService>
    {
        [SerializeField] private bool enabled = true;
        
        public abstract AchievementId Id { get; }

        public bool Enabled => enabled;
    }

    public interface IAchievementDefinition<TService> : IAchievementDefinition
    {
        Type IAchievementDefinition.ServiceType => typeof(TService);
    }
}
