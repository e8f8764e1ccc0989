/*
 * Profile entries are initialized and updated from data of type TData, where the in modifier makes
 * TData contravariant. Data entries expose an Active flag.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles
{
    public interface IGraphicsProfileDataEntry
    {
        bool Active { get; }
    }
    
    public interface IGraphicsProfileEntry<in TData>
    {
        void Initialize(TData data);
        void Update(TData data);
        bool Active { get; set; }
    }
}
