/*
 * Immutable value pairing a target camera position with the repositioning mode, handed to
 * OnRepositioned subscribers.
 */
namespace RALVALOR.Core.Camera
{
    public readonly struct CameraRepositionRequest
    {
        public Position Position { get; }
        public CameraRepositionMode Mode { get; }

        public CameraRepositionRequest(Position position, CameraRepositionMode mode)
        {
            Position = position;
            Mode = mode;
        }
    }
}
