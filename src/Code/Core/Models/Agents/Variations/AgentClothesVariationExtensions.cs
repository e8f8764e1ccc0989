/*
 * Chooses a random clothes variation whose name prefix fits the gender. Its name is supplied as
 * the sprite-library label for the Clothes category only.
 */
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Models.Agents.Variations
{
	public static class AgentClothesVariationExtensions
	{
		public static AgentClothesVariation RandomClothes(this Gender gender)
		{
			return Enums.GetValues<AgentClothesVariation>()
				.Where(v => v.IsApplicableFor(gender))
				.TakeRandomOne();
		}

		private static bool IsApplicableFor(this AgentClothesVariation variation, Gender gender)
		{
			// Same prefix rule as for body and hair: M for Male, F for Female, and nothing else
			// matches.
			return (gender == Gender.Male && variation.ToString().StartsWith("M"))
				|| (gender == Gender.Female && variation.ToString().StartsWith("F"));
		}

		[CanBeNull]
		public static string GetSpriteLibraryLabel(this AgentClothesVariation clothesVariation, AgentSpriteCategory spriteCategory)
		{
			// Null for every other category, which leaves those categories to other sources.
			return spriteCategory switch
			{
				AgentSpriteCategory.Clothes => clothesVariation.ToString(),
				_ => null
			};
		}
	}
}
