/*
 * Serializable persistence record holding only a round number, kept in a private serialized field
 * and exposed read-only through Round.
 */
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Time
{
    [System.Serializable]
    public class TickDto : IDto
    {
        [SerializeField] private int round;

        public TickDto(int round)
        {
            this.round = round;
        }

        public TickDto()
        {
        }

        public int Round => round;
    }
}
