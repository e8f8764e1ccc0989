/*
 * Builds the Tutorials-table localization key for a step's description, in the form
 * steps.<id>.description.
 */
using JetBrains.Annotations;
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Tutorials {
	[PublicAPI]
	public static class TutorialStepIdExtensions {

		public static LocaKey ToDescriptionLocaKey(this TutorialStepId stepId) {
			return new LocaKey(TableReferenceId.Tutorials, $"steps.{stepId}.description");
		}
	}
}
