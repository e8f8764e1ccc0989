using System;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Acts.Five 
{
	[Serializable]
	public class ActFiveCollapse : PerkDefinition
	{
		public override PerkType Type => PerkType.ActFiveCollapse;
	}
}
