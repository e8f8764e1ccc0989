/*
 * The kind of build: demo, full version or playtest.
 */
namespace RALVALOR.Core
{
    public enum VersionType
    {
        Demo,
        FullVersion,
        Playtest
    }
}
