/*
 * Lets an object expose the one ILightable it carries through a getter.
 */
namespace RALVALOR.Core.Models.Light
{
    public interface IHasLightable
    {
        ILightable Lightable { get; }
    }
}
