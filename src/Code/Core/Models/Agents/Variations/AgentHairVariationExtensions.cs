/*
 * Chooses a random hair variation whose name prefix fits the gender. Its name is supplied as the
 * label for the Hair sprite category alone.
 */
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Models.Agents.Variations
{
	public static class AgentHairVariationExtensions
	{
		public static AgentHairVariation RandomHair(this Gender gender)
		{
			return Enums.GetValues<AgentHairVariation>()
				.Where(v => v.IsApplicableFor(gender))
				.TakeRandomOne();
		}

		private static bool IsApplicableFor(this AgentHairVariation variation, Gender gender)
		{
			// A gender other than Male or Female leaves the filtered sequence empty.
			return (gender == Gender.Male && variation.ToString().StartsWith("M"))
				|| (gender == Gender.Female && variation.ToString().StartsWith("F"));
		}

		[CanBeNull]
		public static string GetSpriteLibraryLabel(this AgentHairVariation hairVariation, AgentSpriteCategory spriteCategory)
		{
			// Non-hair categories get null so earlier or later sources decide them.
			return spriteCategory switch
			{
				AgentSpriteCategory.Hair => hairVariation.ToString(),
				_ => null
			};
		}
	}
}
