/*
 * Names six directions, numbered 0 to 5 in clockwise order starting from up-right.
 */
namespace RALVALOR.Core
{
    public enum Direction
    {
        #region Interface

        UpRight = 0,
        Right = 1,
        DownRight = 2,
        DownLeft = 3,
        Left = 4,
        UpLeft = 5,

        #endregion
    }
}
