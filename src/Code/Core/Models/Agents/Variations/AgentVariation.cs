/*
 * Immutable choice of body, hair and clothes for one agent, which can be converted to a
 * serializable DTO carrying the same three values.
 */
namespace RALVALOR.Core.Models.Agents.Variations
{
	public class AgentVariation
	{
		public AgentVariation(AgentBodyVariation body, AgentHairVariation hair, AgentClothesVariation clothes)
		{
			Body = body;
			Clothes = clothes;
			Hair = hair;
		}

		public AgentBodyVariation Body { get; }
		public AgentHairVariation Hair { get; }
		public AgentClothesVariation Clothes { get; }

		public AgentVariationDto ToDto()
		{
			return new AgentVariationDto(
				Body,
				Hair,
				Clothes);
		}
	}
}
