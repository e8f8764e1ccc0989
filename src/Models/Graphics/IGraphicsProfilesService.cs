/*
 * Gives read-only access to the graphics profile currently in effect.
 */
using RALVALOR.Core.Models.Graphics.Profiles;

namespace RALVALOR.Core.Models.Graphics
{
    public interface IGraphicsProfilesService
    {
        GraphicsProfile EffectiveProfile { get; }
    }
}
