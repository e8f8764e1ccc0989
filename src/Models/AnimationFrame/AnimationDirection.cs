/*
 * Six facing directions, numbered 0 to 5 clockwise from up-right.
 */
namespace RALVALOR.Core.Models.AnimationFrame
{
    public enum AnimationDirection
    {
        UpRight = 0,
        Right = 1,
        DownRight = 2,
        DownLeft = 3,
        Left = 4,
        UpLeft = 5
    }
}
