/*
 * Handler signature carrying the consumed wood amount as a float.
 */
namespace RALVALOR.Core.Models.Light
{
    public delegate void WoodConsumedHandler(float amount);
}
