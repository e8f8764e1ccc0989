/*
 * Adds decorations, places them all through a non-generic IEnumerator, the form Unity coroutines
 * use, and looks them up by position.
 */
using System.Collections;
using System.Collections.Generic;

namespace RALVALOR.Core.Models.TileDecorations;

public interface IDecorationService
{
    void AddDecoration(DecorationType type, Position centerPosition, int? id = null);
    
    IEnumerator PlaceAllDecorationsAsync();
    
    IEnumerable<IDecoration> GetDecorations();
    
    bool TryGetDecoration(Position position, out IDecoration decoration);
}
