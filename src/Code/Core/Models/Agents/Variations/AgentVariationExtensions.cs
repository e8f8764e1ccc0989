using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Agents.Variations
{
	/// <summary>
	/// Builds a random agent variation by drawing body, hair and clothes independently. Each is
	/// restricted to values whose name prefix fits the gender.
	/// </summary>
	public static class AgentVariationExtensions
	{
		public static AgentVariation RandomAgentVariation(this Gender gender)
		{
			AgentBodyVariation body = gender.RandomBody();
			AgentHairVariation hair = gender.RandomHair();
			AgentClothesVariation clothes = gender.RandomClothes();
			return new AgentVariation(body, hair, clothes);
		}
	}
}
