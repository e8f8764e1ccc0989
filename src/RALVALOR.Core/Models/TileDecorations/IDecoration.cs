/*
 * Declares a placed decoration with a settable center, id and type, destruction with a flag and an
 * event, visibility with a flag and an event, and conversion to a DTO.
 */
namespace RALVALOR.Core.Models.TileDecorations;

public delegate void DecorationDestroyedHandler();
public delegate void DecorationVisibilityChangedHandler(bool visible);

public interface IDecoration
{
    Position Center { get; set; }
    int Id { get; set; }
    DecorationType Type { get; set; }
    
    event DecorationDestroyedHandler OnDestroyed;
    event DecorationVisibilityChangedHandler OnHiddenChanged;
    
    void Destroy();
    
    DecorationDto ToDto();

    bool Destroyed { get; }

    void SetVisibility(bool visible);

    bool IsVisible { get; }
}
