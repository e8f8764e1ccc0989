/*
 * Unity-serializable copy of an agent's body, hair and clothes variations, exposed through
 * read-only properties.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Agents.Variations
{
	[Serializable]
	public class AgentVariationDto
	{
		[SerializeField]
		private AgentBodyVariation body;
		[SerializeField]
		private AgentHairVariation hair;
		[SerializeField]
		private AgentClothesVariation clothes;

		public AgentVariationDto(AgentBodyVariation body, AgentHairVariation hair, AgentClothesVariation clothes)
		{
			this.body = body;
			this.hair = hair;
			this.clothes = clothes;
		}

		/// <summary>
		/// Leaves all three fields at their enum default values, for cases where an instance is
		/// created without arguments.
		/// </summary>
		public AgentVariationDto()
		{
		}

		public AgentBodyVariation Body => body;
		public AgentHairVariation Hair => hair;
		public AgentClothesVariation Clothes => clothes;
	}
}
