/*
 * Holds how many runs must pass before a starting choice appears, default 1, and how many options
 * it offers, default 3.
 */
using UnityEngine;

namespace RALVALOR.Core.Balancings.StartingChoice
{
  [System.Serializable]
  public class StartingChoiceBalancing
  {
    [SerializeField]
    private int minRunsBeforeStartingChoice = 1;

    [SerializeField]
    private int optionsToShow = 3;

    public int MinRunsBeforeStartingChoice => minRunsBeforeStartingChoice;
    public int OptionsToShow => optionsToShow;
  }
}
