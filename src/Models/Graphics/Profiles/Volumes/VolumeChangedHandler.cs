/*
 * Delegate type for handlers that receive a single float weight.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles.Volumes
{
    public delegate void VolumeChangedHandler(float weight);
}
