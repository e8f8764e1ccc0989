/*
 * Runtime entry contract: a settable Active flag, plus Initialize and Update from data.
 */
namespace RALVALOR.Core.Models.Graphics.Profiles
{
    public interface IGraphicsProfileEntry<T>
    {
        bool Active { get; set; }
        void Initialize(T data);
        void Update(T data);
    }
}
