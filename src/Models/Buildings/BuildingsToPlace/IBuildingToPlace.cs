/*
 * Declares the callback signature that receives the IBuildingToPlace instance that changed.
 */
using System.Collections.Generic;
using NaughtyAttributes;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Buildings.BuildingsToPlace
{
    public delegate void ChangedHandler(IBuildingToPlace buildingToPlace);
}
