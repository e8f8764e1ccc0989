/*
 * Moves the camera toward a Position at one of three speeds; handlers of OnRepositioned receive a
 * CameraRepositionRequest.
 */
namespace RALVALOR.Core.Camera
{
    public interface ICameraRepositionService
    {
        event RepositionedHandler OnRepositioned;

        void RepositionSlow(Position position);
        void RepositionFast(Position position);
        void RepositionInstant(Position position);
    }

    public delegate void RepositionedHandler(CameraRepositionRequest request);
}
