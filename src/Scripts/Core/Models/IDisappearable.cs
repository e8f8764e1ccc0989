/*
 * Disappears with a reason, and reappears at a given Position with a reason, with an event for
 * each.
 */
namespace RALVALOR.Core.Models
{
    public interface IDisappearable
    {
        void Disappear(DisappearingReason reason);
        void Reappear(ReappearingReason reason, Position position);
        event DisappearedHandler OnDisappeared;
        event ReappearedHandler OnReappeared;
    }
}
