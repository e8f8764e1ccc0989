/*
 * An empty service interface that declares no members and no base.
 */
namespace RALVALOR.Core.Models.InnerConflict.Interactions
{
    public interface IConflictInteractionService
    {
    }
}
