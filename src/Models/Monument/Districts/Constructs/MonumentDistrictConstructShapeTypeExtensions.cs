/*
 * Per-type flags: IsEnabled decides which shapes the shape queries offer, and SupportsFlipping
 * marks the single-column shapes.
 */
namespace RALVALOR.Core.Models.Monument.Districts.Constructs
{
    public static class MonumentDistrictConstructShapeTypeExtensions
    {
        public static bool IsEnabled(this MonumentDistrictConstructShapeType type)
        {
            // OneBySeven, TwoByOne and SmallT fall through to false, so the filtered shape queries
            // leave them out, though ToShape still resolves them.
            return type switch
            {
                MonumentDistrictConstructShapeType.OneByOne => true,
                MonumentDistrictConstructShapeType.OneByTwo => true,
                MonumentDistrictConstructShapeType.OneByThree => true,
                MonumentDistrictConstructShapeType.OneByFive => true,
                MonumentDistrictConstructShapeType.SmallL => true,
                MonumentDistrictConstructShapeType.SmallJ => true,
                MonumentDistrictConstructShapeType.L => true,
                MonumentDistrictConstructShapeType.J => true,
                _ => false
            };
        }

        public static bool SupportsFlipping(this MonumentDistrictConstructShapeType type)
        {
            // Only the one-wide vertical shapes listed here report true; every other type,
            // including L and J, returns false.
            return type switch
            {
                MonumentDistrictConstructShapeType.OneByOne => true,
                MonumentDistrictConstructShapeType.OneByTwo => true,
                MonumentDistrictConstructShapeType.OneByThree => true,
                MonumentDistrictConstructShapeType.OneByFive => true,
                MonumentDistrictConstructShapeType.OneBySeven => true,
                _ => false
            };
        }
    }
}
