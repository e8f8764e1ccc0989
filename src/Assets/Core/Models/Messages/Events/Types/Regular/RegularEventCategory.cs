/*
 * Rarity categories for regular events: common or rare.
 */
namespace RALVALOR.Core.Models.Messages.Events.Types.Regular
{
    public enum RegularEventCategory
    {
        Common,
        Rare
    }
}
