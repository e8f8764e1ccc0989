/*
 * Serialized list of tutorial assets. Instances builds a fresh list of only the enabled ones on
 * each access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Tutorials.Definitions {
	[Serializable]
	public class Tutorials {
		
		[SerializeField]
		private List<TutorialDefinition> tutorials = new List<TutorialDefinition>();
		public IList<ITutorialDefinition> Instances => tutorials.Where(d => d.IsEnabled).Cast<ITutorialDefinition>().ToList();
	}
}
