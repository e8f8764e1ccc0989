/*
 * Contract exposing only whether the current selection may be changed.
 */
using UnityEngine;

namespace RALVALOR.Core.Models
{
    public interface ISelectedService
    {
        bool CanChangeSelection { get; }
    }
}
