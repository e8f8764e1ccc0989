/*
 * Holds the four serialized philosophy definitions, each created from its field defaults so none
 * starts null, and hands them out together as one list.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Philosophies.Definitions.Types;
using UnityEngine;

namespace RALVALOR.Core.Models.Philosophies.Definitions
{
  [Serializable]
  public class Philosophies
  {
    [SerializeField]
    private ProtectionDefinition protection = new ProtectionDefinition();

    [SerializeField]
    private ImprovementDefinition improvement = new ImprovementDefinition();

    [SerializeField]
    private FreedomDefinition freedom = new FreedomDefinition();

    [SerializeField]
    private ControlDefinition control = new ControlDefinition();

    /// <summary>
    /// Builds a new list on every read, so changing the returned list never touches these fields.
    /// </summary>
    public IList<IPhilosophyDefinition> Definitions => new List<IPhilosophyDefinition>()
    {
      protection, improvement, freedom, control
    };
  }
}
