/*
 * Holds philosophy axes per quadrant. Axes maps each QuadrantId to a tuple of two axes, while the
 * improvement/protection and freedom/control axes are also exposed as their own properties. A
 * selected quadrant can be stepped forward or back, and events report a new selection and a change
 * in the number of quadrants.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Philosophies;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace RALVALOR.Core.Models.Philosophies
{
    public delegate void PhilosophyQuadrantChangedHandler(QuadrantId id);
    public delegate void PhilosophyNumberOfQuadrantsChangedHandler(int count);

    public interface IPhilosophyService : ITickable
    {
        public IPhilosophyAxis ImprovementProtectionAxis { get; }
        public IPhilosophyAxis FreedomControlAxis { get; }

        public IDictionary<QuadrantId, Tuple<IPhilosophyAxis, IPhilosophyAxis>> Axes { get; }

        void SelectNextQuadrant();
        void SelectPreviousQuadrant();

        QuadrantId SelectedQuadrant { get; }
        event PhilosophyQuadrantChangedHandler OnSelectedQuadrantChanged;

        int NumberOfQuadrants { get; }
        event PhilosophyNumberOfQuadrantsChangedHandler OnNumberOfQuadrantsChanged;
    }
}
