/*
 * The handler type for IDisappearable's disappearance event, which receives the reason.
 */
namespace RALVALOR.Core.Models
{
    public delegate void DisappearedHandler(DisappearingReason reason);
}
