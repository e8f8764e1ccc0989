/*
 * Immutable value that pairs a perk's numeric id with its type; ToString gives them as "type:id".
 */
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Perks
{
    public readonly struct PerkId
    {
        private readonly int _id;

        public PerkId(int id, PerkType type)
        {
            _id = id;
            Type = type;
        }

        public PerkType Type { get; }

        public override string ToString()
        {
            return $"{Type}:{_id}";
        }
    }
}
