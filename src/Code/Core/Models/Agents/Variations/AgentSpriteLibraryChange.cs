/*
 * Works out once, at construction, how an agent's sprites are set up: a sprite-library label and
 * an emission color per category, a vertical offset, a poison flag and a gender switch value.
 * Labels are layered per category in a fixed order: category default, body, clothes, hair,
 * augmentations, then body replacements. Each later source that returns a non-null label
 * overwrites the earlier one. The other values start from defaults and are overwritten by every
 * body replacement that supplies one. The public getters only read these precomputed results.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Agents.Variations
{
	public class AgentSpriteLibraryChange
	{
		private readonly Gender _gender;
		private readonly AgentVariation _agentVariation;
		private readonly AgentAugmentation[] _augmentations;
		private readonly AgentBodyReplacement[] _bodyReplacements;
		private readonly IDictionary<AgentSpriteCategory, string> _labels = new Dictionary<AgentSpriteCategory, string>();
		private readonly IDictionary<AgentSpriteCategory, AgentEmissionColor> _emissionColors = new Dictionary<AgentSpriteCategory, AgentEmissionColor>();
		private float _yOffset;
		private bool _poisonEnabled;
		private FabricAgentGenderSwitchValue _genderSwitchValue;

		public AgentSpriteLibraryChange(
			Gender gender,
			AgentVariation agentVariation,
			IEnumerable<AgentAugmentation> augmentations,
			IEnumerable<AgentBodyReplacement> bodyReplacements)
		{
			_gender = gender;
			_agentVariation = agentVariation;
			// Sorting both inputs makes the result independent of the order they were passed in:
			// when several entries supply a value for the same thing, the last one in sorted order
			// wins. Both arrays must be filled before the Calculate calls below, which iterate
			// them.
			_augmentations = augmentations.OrderBy(augmentation => augmentation).ToArray();
			_bodyReplacements = bodyReplacements.OrderBy(replacement => replacement).ToArray();

			CalculateLabels();
			CalculateEmissionColors();
			CalculateYOffset();
			CalculateGenderSwitchValue();
			CalculatePoisonEnabled();
		}

		/// <summary>
		/// Returns false only for the three equipment categories and true for all others.
		/// </summary>
		public bool CanHandle(AgentSpriteCategory category)
		{
			return category switch
			{
				AgentSpriteCategory.RightHandEquipment => false,
				AgentSpriteCategory.ShoulderEquipment => false,
				AgentSpriteCategory.FrontEquipment => false,
				_ => true
			};
		}

		public string GetLabel(AgentSpriteCategory category)
		{
			// Indexes the dictionary directly, so a category that no source labelled throws
			// KeyNotFoundException instead of returning null.
			return _labels[category];
		}

		public float GetYOffset()
		{
			return _yOffset;
		}

		public bool IsPoisonEnabled()
		{
			return _poisonEnabled;
		}

		public AgentEmissionColor GetEmissionColor(AgentSpriteCategory category)
		{
			return _emissionColors[category];
		}

		public FabricAgentGenderSwitchValue GetGenderSwitchValue()
		{
			return _genderSwitchValue;
		}

		private void CalculateLabels()
		{
			Enums.GetValues<AgentSpriteCategory>()
				.ForEach(CalculateLabel);
		}

		private void CalculateLabel(AgentSpriteCategory category)
		{
			// The order matters because each step overwrites the label when it yields non-null.
			// Replacements therefore win over augmentations, which win over hair, clothes, body
			// and default. For example, ShoulderAugmentation starts as None and keeps it unless an
			// augmentation or replacement supplies a label.
			CalculateDefault(category);
			CalculateBodyVariations(category);
			CalculateClothesVariations(category);
			CalculateHairVariations(category);
			CalculateBodyAugmentations(category);
			CalculateBodyReplacements(category);
		}

		private void CalculateDefault(AgentSpriteCategory category)
		{
			string label = category.GetDefaultSpriteLibraryLabel();
			if (label != null)
			{
				_labels[category] = label;
			}
		}

		private void CalculateBodyVariations(AgentSpriteCategory category)
		{
			string label = _agentVariation.Body.GetSpriteLibraryLabel(category);
			if (label != null)
			{
				_labels[category] = label;
			}
		}

		private void CalculateBodyReplacements(AgentSpriteCategory category)
		{
			foreach (AgentBodyReplacement bodyReplacement in _bodyReplacements)
			{
				string label = bodyReplacement.GetSpriteLibraryLabel(category, _agentVariation.Body);
				if (label != null)
				{
					_labels[category] = label;
				}
			}
		}

		private void CalculateBodyAugmentations(AgentSpriteCategory category)
		{
			foreach (AgentAugmentation augmentation in _augmentations)
			{
				// Augmentations receive the already sorted body replacements, so their label can
				// depend on them.
				string label = augmentation.GetSpriteLibraryLabel(category, _bodyReplacements);
				if (label != null)
				{
					_labels[category] = label;
				}
			}
		}

		private void CalculateClothesVariations(AgentSpriteCategory category)
		{
			string label = _agentVariation.Clothes.GetSpriteLibraryLabel(category);
			if (label != null)
			{
				_labels[category] = label;
			}
		}

		private void CalculateHairVariations(AgentSpriteCategory category)
		{
			string label = _agentVariation.Hair.GetSpriteLibraryLabel(category);
			if (label != null)
			{
				_labels[category] = label;
			}
		}

		private void CalculateEmissionColors()
		{
			Enums.GetValues<AgentSpriteCategory>().ForEach(CalculateEmissionColor);
		}

		private void CalculateEmissionColor(AgentSpriteCategory category)
		{
			// A replacement's color does not depend on the category, so every category ends with
			// the same color. That color is White unless a replacement supplies one, and then it
			// is the last such replacement's color.
			_emissionColors[category] = AgentEmissionColorExtensions.GetDefault();
			foreach (AgentBodyReplacement bodyReplacement in _bodyReplacements)
			{
				AgentEmissionColor? emissionColor = bodyReplacement.GetEmissionColor();
				if (emissionColor is { } value)
				{
					_emissionColors[category] = value;
				}
			}
		}

		private void CalculateYOffset()
		{
			// If no replacement gives an offset, _yOffset keeps its default of 0.
			foreach (AgentBodyReplacement bodyReplacement in _bodyReplacements)
			{
				float? yOffset = bodyReplacement.GetYOffset();
				if (yOffset is { } value)
				{
					_yOffset = value;
				}
			}
		}

		private void CalculateGenderSwitchValue()
		{
			// Starts from the agent's own gender; any replacement that supplies a value overrides
			// it, and the last one wins.
			_genderSwitchValue = _gender.ToSwitchValue();

			foreach (AgentBodyReplacement bodyReplacement in _bodyReplacements)
			{
				FabricAgentGenderSwitchValue? genderSwitchValue = bodyReplacement.GetGenderSwitchValue();
				if (genderSwitchValue is { } value)
				{
					_genderSwitchValue = value;
				}
			}
		}

		private void CalculatePoisonEnabled()
		{
			// Stays false unless a replacement reports a value. The last non-null report wins, so
			// a later false can clear an earlier true.
			foreach (AgentBodyReplacement bodyReplacement in _bodyReplacements)
			{
				bool? poisonEnabled = bodyReplacement.IsPoisonEnabled();
				if (poisonEnabled is { } value)
				{
					_poisonEnabled = value;
				}
			}
		}
	}
}
