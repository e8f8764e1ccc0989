/*
 * The distribution platform: none, or Steam.
 */
namespace RALVALOR.Core
{
    public enum GameDistributionPlatform
    {
        None,
        Steam
    }
}
