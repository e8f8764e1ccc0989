/*
 * A handler type that receives an ActChange when the current act changes.
 */
namespace RALVALOR.Core.Models.Acts
{
    public delegate void CurrentActChangedHandler(ActChange actChange);
}
