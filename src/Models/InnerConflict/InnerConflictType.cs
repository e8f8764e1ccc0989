/*
 * Kinds of inner conflict; YgReligiousSchism is the only member declared.
 */
namespace RALVALOR.Core.Models.InnerConflict
{
    public enum InnerConflictType
    {
        YgReligiousSchism
    }
}
