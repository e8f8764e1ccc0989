/*
 * Picks the sprite library label for an agent augmentation: only Yellow_MushroomOnShoulder in the
 * shoulder category yields a label, and it yields none when Yellow_FullBody is among the body
 * replacements.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace RALVALOR.Core.Models.Agents.Variations
{
	public static class AgentAugmentationExtensions
	{
		[CanBeNull]
		public static string GetSpriteLibraryLabel(this AgentAugmentation augmentation, AgentSpriteCategory spriteCategory, IEnumerable<AgentBodyReplacement> bodyReplacements)
		{
			if (augmentation != AgentAugmentation.Yellow_MushroomOnShoulder || spriteCategory != AgentSpriteCategory.ShoulderAugmentation)
			{
				return null;
			}

			// A full mushroom body already carries its mushrooms
			return bodyReplacements.Contains(AgentBodyReplacement.Yellow_FullBody)
				? null
				: AgentShoulderAugmentation.Y01.ToString();
		}
	}
}
