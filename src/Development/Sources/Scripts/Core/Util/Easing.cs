/*
 * Quadratic easing curves over a progress value t, plus a mapping from EaseType to the matching
 * curve. Any other EaseType returns t unchanged, and t is not clamped.
 */
namespace RALVALOR.Core.Util
{
    public static class Easing
    {
        public static float EaseIn(float t)
        {
            return t * t;
        }

        public static float EaseOut(float t)
        {
            // Mirrors EaseIn about the end point, so t=0.5 gives 1 - 0.25 = 0.75.
            return 1f - EaseIn(1f - t);
        }

        public static float EaseInOut(float t)
        {
            // For example, t=0.25 gives 0.125 and t=0.75 gives 0.875, so the two halves meet at
            // 0.5.
            return t < 0.5f ? EaseIn(t * 2) / 2 : 1f - EaseIn((1 - t) * 2) / 2;
        }
    }

    public static class EaseTypeExtensions
    {
        public static float Ease(this EaseType easeType, float t)
        {
            switch (easeType)
            {
                case EaseType.EaseIn:
                    return Easing.EaseIn(t);
                case EaseType.EaseOut:
                    return Easing.EaseOut(t);
                case EaseType.EaseInOut:
                    return Easing.EaseInOut(t);
                default:
                    return t;
            }
        }
    }
}
