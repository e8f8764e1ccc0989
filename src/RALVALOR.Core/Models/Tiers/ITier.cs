/*
 * Declares unlockable tiers with resource costs and with change and unlock events. TierId runs
 * from 1 to 4, so default(TierId), which is 0, is not a named tier.
 */
namespace RALVALOR.Core.Models.Tiers
{
    public delegate void TierChangedHandler();

    public delegate void TierUnlockedHandler();

    public enum TierId
    {
        Tier1 = 1,
        Tier2,
        Tier3,
        Tier4,
    }

    public interface ITier
    {
        TierId Id { get; }
        
        event TierChangedHandler OnChanged;
        
        event TierUnlockedHandler OnUnlocked;
        
        bool IsUnlocked { get; }
        
        bool CanBeUnlocked { get; }
        
        Buildings.IResources CostsToUnlock { get; }
        
        void Unlock();
    }
}
