/*
 * Empty serializable task section that the granary balancing nests.
 */
using System;

namespace RALVALOR.Core.Balancings.Buildings.Granary;

[Serializable]
public class GranaryTaskBalancing
{
}
