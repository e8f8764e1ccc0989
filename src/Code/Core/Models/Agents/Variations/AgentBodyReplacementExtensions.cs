/*
 * Maps each body replacement to its rendering and audio traits: a sprite label built from the body
 * variation's label, an emission color, a gender switch value and a poison flag. A null result
 * means the replacement sets nothing for that trait, and a label also needs the replacement to
 * cover the sprite category.
 */
using JetBrains.Annotations;
using RALVALOR.Core.Audio.Fabric;

namespace RALVALOR.Core.Models.Agents.Variations
{
	public static class AgentBodyReplacementExtensions
	{
		[CanBeNull]
		public static string GetSpriteLibraryLabel(this AgentBodyReplacement replacement, AgentSpriteCategory spriteCategory, AgentBodyVariation bodyVariation)
		{
			string body = bodyVariation.GetSpriteLibraryLabel(spriteCategory);
			if (body == null || !replacement.Replaces(spriteCategory))
			{
				return null;
			}

			// For a body label B, Insane_Eyes in Body_HeadAndNeck gives B_Insane_Eyes, because an
			// enum formats as its member name.
			return $"{body}_{replacement}";
		}

		private static bool Replaces(this AgentBodyReplacement replacement, AgentSpriteCategory spriteCategory)
		{
			// Yellow_LowerArms covers only the two lower-arm categories and Insane_Eyes only head
			// and neck, while every other replacement covers every category.
			return replacement switch
			{
				AgentBodyReplacement.Yellow_LowerArms => spriteCategory is AgentSpriteCategory.Body_LowerArmLeft or AgentSpriteCategory.Body_LowerArmRight,
				AgentBodyReplacement.Insane_Eyes => spriteCategory == AgentSpriteCategory.Body_HeadAndNeck,
				_ => true
			};
		}

		public static AgentEmissionColor? GetEmissionColor(this AgentBodyReplacement replacement)
		{
			return replacement switch
			{
				AgentBodyReplacement.Green_Tattoos => AgentEmissionColor.Green,
				AgentBodyReplacement.Yellow_LowerArms => AgentEmissionColor.Yellow,
				AgentBodyReplacement.Yellow_FullBody => AgentEmissionColor.Yellow,
				AgentBodyReplacement.Insane_Eyes => AgentEmissionColor.Red,
				_ => null
			};
		}

		// The replacement sprites keep the pivot of the body they replace.
		public static float? GetYOffset(this AgentBodyReplacement replacement)
		{
			return null;
		}

		public static FabricAgentGenderSwitchValue? GetGenderSwitchValue(this AgentBodyReplacement replacement)
		{
			return replacement switch
			{
				AgentBodyReplacement.Yellow_FullBody => FabricAgentGenderSwitchValue.Mushroom,
				AgentBodyReplacement.Sick => FabricAgentGenderSwitchValue.Sick,
				_ => null
			};
		}

		/// <summary>
		/// Only Sick gives true and every other replacement gives null, so none reports false.
		/// </summary>
		public static bool? IsPoisonEnabled(this AgentBodyReplacement replacement)
		{
			return replacement switch
			{
				AgentBodyReplacement.Sick => true,
				_ => null
			};
		}
	}
}
