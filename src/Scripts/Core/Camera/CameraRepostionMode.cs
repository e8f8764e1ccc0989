/*
 * The three reposition speeds, matching the slow, fast and instant methods of
 * ICameraRepositionService.
 */
namespace RALVALOR.Core.Camera
{
    public enum CameraRepositionMode
    {
        Slow,
        Fast,
        Instant
    }
}
