/*
 * Why a subject reappears: Default, which is value zero, or TwiceBorn.
 */
namespace RALVALOR.Core.Models
{
    public enum ReappearingReason
    {
        Default,
        TwiceBorn
    }
}
