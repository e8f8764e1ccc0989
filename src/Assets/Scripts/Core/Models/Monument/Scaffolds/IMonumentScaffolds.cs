/*
 * Holds the monument's scaffolds. It rebuilds them from save data through AddFromDto, raises
 * OnScaffoldAdded when one is added, and exports them as DTOs.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Monument.Scaffolds
{
    public delegate void ScaffoldAddedHandler(MonumentScaffold scaffold);
    
    public interface IMonumentScaffolds
    {
        event ScaffoldAddedHandler OnScaffoldAdded;
        void AddFromDto(MonumentScaffoldDto dto);
        IEnumerable<MonumentScaffold> All { get; }
        IEnumerable<MonumentScaffoldDto> GetDtos();
    }
}
