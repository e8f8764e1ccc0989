/*
 * Service contract exposing a single read-only IMapShape from the Maps.Shapes namespace.
 */
using RALVALOR.Core.Maps.Shapes;

namespace RALVALOR.Core.Models.Maps
{
    public interface IMapShapeService
    {
        IMapShape Shape { get; }
    }
}
