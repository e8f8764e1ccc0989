/*
 * Picks a random body variation for a gender and maps a body variation to the sprite-library label
 * for each body-part category. Whether a variation fits a gender is decided only by the first
 * letter of the enum value's name.
 */
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Models.Agents.Variations
{
	public static class AgentBodyVariationExtensions
	{
		public static AgentBodyVariation RandomBody(this Gender gender)
		{
			return Enums.GetValues<AgentBodyVariation>()
				.Where(v => v.IsApplicableFor(gender))
				.TakeRandomOne();
		}

		private static bool IsApplicableFor(this AgentBodyVariation variation, Gender gender)
		{
			// Male matches names beginning with M and Female names beginning with F; any other
			// gender matches no value.
			return (gender == Gender.Male && variation.ToString().StartsWith("M"))
				|| (gender == Gender.Female && variation.ToString().StartsWith("F"));
		}

		[CanBeNull]
		public static string GetSpriteLibraryLabel(this AgentBodyVariation bodyVariation, AgentSpriteCategory spriteCategory)
		{
			string body = bodyVariation.ToString();
			// All eight body-part categories share one label, the variation's name. Every other
			// category returns null, so AgentSpriteLibraryChange keeps the label it already has
			// for that category.
			return spriteCategory switch
			{
				AgentSpriteCategory.Body_HeadAndNeck => body,
				AgentSpriteCategory.Body_UpperArmLeft => body,
				AgentSpriteCategory.Body_LowerArmLeft => body,
				AgentSpriteCategory.Body_UpperArmRight => body,
				AgentSpriteCategory.Body_LowerArmRight => body,
				AgentSpriteCategory.Body_LegLeft => body,
				AgentSpriteCategory.Body_LegRight => body,
				AgentSpriteCategory.Body_ShoulderBreastTorso => body,
				_ => null
			};
		}
	}
}
