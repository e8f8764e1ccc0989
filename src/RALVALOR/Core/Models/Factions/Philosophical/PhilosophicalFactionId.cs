/*
 * A value-type key that pairs a quadrant with a philosophy. Two ids are equal only when both parts
 * match, which lets it serve as a repository and lookup key.
 */
using System;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Factions.Philosophical
{
    public readonly struct PhilosophicalFactionId
    {
        public QuadrantId QuadrantId { get; }
        public PhilosophyType PhilosophyType { get; }


        public PhilosophicalFactionId(QuadrantId quadrantId, PhilosophyType philosophyType)
        {
            QuadrantId = quadrantId;
            PhilosophyType = philosophyType;
        }

        public bool Equals(PhilosophicalFactionId other)
        {
            return QuadrantId.Equals(other.QuadrantId) && PhilosophyType == other.PhilosophyType;
        }

        public override bool Equals(object obj)
        {
            return obj is PhilosophicalFactionId other && Equals(other);
        }

        public override int GetHashCode()
        {
            // Casting both enums to int hashes their numeric values, so equal ids always produce
            // equal hashes.
            return HashCode.Combine((int)QuadrantId, (int)PhilosophyType);
        }
    }
}
