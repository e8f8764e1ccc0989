/*
 * Repository of decoration DTOs keyed by int, with a readable and writable NextId.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.TileDecorations;

public interface IDecorationRepository : IRepository<int, DecorationDto>
{
    int NextId { get; set; }
}
