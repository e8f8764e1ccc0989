/*
 * Maps each sprite category to the category name used in the sprite library, and gives a fallback
 * label to the one category that has one. Hair and clothes use single-letter names and body parts
 * use names starting with B. Equipment and augmentation categories use their own enum name.
 */
using System;
using JetBrains.Annotations;

namespace RALVALOR.Core.Models.Agents.Variations
{
	public static class AgentSpriteCategoryExtensions
	{
		public static string ToSpriteLibraryCategory(this AgentSpriteCategory category)
		{
			// A category added to the enum without a case here throws ArgumentOutOfRangeException
			// the first time it is mapped.
			return category switch
			{
				AgentSpriteCategory.Hair => "H",
				AgentSpriteCategory.Clothes => "C",
				AgentSpriteCategory.RightHandEquipment => "RightHandEquipment",
				AgentSpriteCategory.ShoulderEquipment => "ShoulderEquipment",
				AgentSpriteCategory.FrontEquipment => "FrontEquipment",
				AgentSpriteCategory.Body_HeadAndNeck => "B Head+Neck",
				AgentSpriteCategory.ShoulderAugmentation => "ShoulderAugmentation",
				AgentSpriteCategory.Body_UpperArmLeft => "B Upper Arm Left",
				AgentSpriteCategory.Body_LowerArmLeft => "B Lower Arm Left",
				AgentSpriteCategory.Body_UpperArmRight => "B Upper Arm Right",
				AgentSpriteCategory.Body_LowerArmRight => "B Lower Arm Right",
				AgentSpriteCategory.Body_LegLeft => "B Leg Left",
				AgentSpriteCategory.Body_LegRight => "B Leg Right",
				AgentSpriteCategory.Body_ShoulderBreastTorso => "B Shoulder+Breast+Torso",
				_ => throw new ArgumentOutOfRangeException(nameof(category), category, null)
			};
		}

		[CanBeNull]
		public static string GetDefaultSpriteLibraryLabel(this AgentSpriteCategory category)
		{
			// Only ShoulderAugmentation has a fallback, None. For every other category, null means
			// there is no default and a later source must supply the label.
			return category switch
			{
				AgentSpriteCategory.ShoulderAugmentation => "None",
				_ => null
			};
		}
	}
}
