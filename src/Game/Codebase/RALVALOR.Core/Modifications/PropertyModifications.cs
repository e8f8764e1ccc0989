/*
 * Keeps every modification applied to one property plus a filtered effective view. Each change
 * builds fresh lists and swaps both references, so a list returned by FindAll never changes under
 * its reader.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Perks;

namespace RALVALOR.Core.Modifications
{
	public class PropertyModifications
	{
		private volatile IReadOnlyList<Modification> _all = new List<Modification>();
		private volatile IReadOnlyList<Modification> _effective = new List<Modification>();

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

			var effective = new List<Modification>(modifications);
			UpdateEffectiveModifications(effective);

			// Fields are replaced only after the new lists are complete.
			_all = modifications;
			_effective = effective;
		}

		public int RemoveAll(Predicate<Modification> predicate)
		{
			var modifications = new List<Modification>(_all);

			var removed = modifications.RemoveAll(predicate);

			var effective = new List<Modification>(modifications);
			UpdateEffectiveModifications(effective);

			_all = modifications;
			_effective = effective;
			return removed;
		}

		public IReadOnlyList<Modification> FindAll()
		{
			return _effective;
		}

		/// <summary>
		/// Drops any modification whose IgnoreIfActive equals some entry's id, with perk ids
		/// reduced to their Type. For example, with A (Id X) and B (IgnoreIfActive X), only A stays
		/// effective, and removing A brings B back.
		/// </summary>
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
