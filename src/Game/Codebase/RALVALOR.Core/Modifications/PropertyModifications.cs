using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Perks;

namespace RALVALOR.Core.Modifications
{
	public class PropertyModifications
	{
		private volatile IReadOnlyList<Modification> _all = new List<Modification>();

		public PropertyModifications(Modification modification)
		{
			Add(modification);
		}

		public void Add(Modification modification)
		{
			var modifications = new List<Modification>(_all)
			{
				modification
			};

			UpdateEffectiveModifications(modifications);

			_all = modifications;
		}

		public int RemoveAll(Predicate<Modification> predicate)
		{
			var modifications = new List<Modification>(_all);

			var removed = modifications.RemoveAll(predicate);

			UpdateEffectiveModifications(modifications);

			_all = modifications;
			return removed;
		}

		public IReadOnlyList<Modification> FindAll()
		{
			return _all;
		}

		private static void UpdateEffectiveModifications(List<Modification> modifications)
		{
			if (modifications.Count == 0)
			{
				return;
			}

			var ids = new HashSet<object>();

			for (var i = 0; i < modifications.Count; i++)
			{
				var modification = modifications[i];
				object id = modification.Id is PerkId perkId ? perkId.Type : modification.Id;
				ids.Add(id);
			}

			modifications.RemoveAll(m => ids.Contains(m.IgnoreIfActive));
		}
	}
}
