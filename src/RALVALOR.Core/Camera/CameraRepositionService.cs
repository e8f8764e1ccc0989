/*
 * Turns slow, fast and instant camera reposition calls into CameraRepositionRequest values and
 * raises OnRepositioned with each one. The service keeps no state, so a request raised while
 * nobody is subscribed is simply dropped.
 */
namespace RALVALOR.Core.Camera
{
    public class CameraRepositionService : ICameraRepositionService
    {
        public event RepositionedHandler OnRepositioned;
        
        public void RepositionSlow(Position position)
        {
            CreateRequest(position, CameraRepositionMode.Slow);
        }

        public void RepositionFast(Position position)
        {
            CreateRequest(position, CameraRepositionMode.Fast);
        }

        public void RepositionInstant(Position position)
        {
            CreateRequest(position, CameraRepositionMode.Instant);
        }

        private void CreateRequest(Position position, CameraRepositionMode mode)
        {
            var request = new CameraRepositionRequest(position, mode);
            OnRepositioned?.Invoke(request);
        }
    }
}
