/*
 * Read-only active flag shared by serialized profile data entries.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles
{
    public interface IGraphicsProfileDataEntry
    {
        public bool Active { get; }
    }
}
