/*
 * Adds a walkability check to hole states: every state except Hole counts as walkable.
 */
namespace RALVALOR.Core.Models.Tiles
{
    public static class TileHoleStateExtensions
    {
        /// <summary>
        /// Example: Hole gives false; any other value, including an enum member not listed in the
        /// switch, gives true.
        /// </summary>
        public static bool IsWalkable(this TileHoleState state)
        {
            bool resultCondition = true;

            switch (state)
            {
                case TileHoleState.Hole:

                    resultCondition = false;

                    break;
            }
            bool result = resultCondition == true;

            return result;
        }
    }
}
