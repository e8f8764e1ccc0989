/*
 * A handler type that receives the reason something reappeared.
 */
namespace RALVALOR.Core.Models
{
    public delegate void ReappearedHandler(ReappearingReason reason);
}
