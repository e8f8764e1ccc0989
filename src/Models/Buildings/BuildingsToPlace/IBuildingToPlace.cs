using System.Collections.Generic;
using NaughtyAttributes;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.Buildings.BuildingsToPlace
{
    public delegate void ChangedHandler(IBuildingToPlace buildingToPlace);

    public interface IBuildingToPlace
    {
        event ChangedHandler OnChanged;

        BuildingType Type { get; }

        IList<BuildingType> Requires { get; }
        int Limit { get;  }
        IResources Costs { get; }
        IResources Refund { get;  }
        IEnumerable<Modification> CostsModifications { get;  }
        IEnumerable<Modification> DisablingModifications { get;  }
        bool HasLimit { get; }
        bool NotAtLimit { get; }
        bool CanBePlaced { get; }
        bool ComingSoon { get; }
        bool MustBeInOutpost { get; }
        ActId? RequiresAct { get; }
        bool OutpostMustHaveBeenUnlockedFulfilled { get; }
        bool MustBePlacedInCenter { get; }
        bool IsVisible { get; }
    }
}
