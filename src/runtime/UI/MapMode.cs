/*
 * The three map modes that can be switched on or off.
 */
namespace RALVALOR.Core.UI
{
    public enum MapMode
    {
        Lighting,
        Interactions,
        Behaviour
    }
}
