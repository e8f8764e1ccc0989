/*
 * Easing curve direction: in, out, or both.
 */
namespace RALVALOR.Core.Util
{
    public enum EaseType
    {
        EaseIn,
        EaseOut,
        EaseInOut
    }
}
