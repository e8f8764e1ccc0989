/*
 * A handler type that receives the IAct that changed.
 */
namespace RALVALOR.Core.Models.Acts
{
    public delegate void ActChangedHandler(IAct act);
}
