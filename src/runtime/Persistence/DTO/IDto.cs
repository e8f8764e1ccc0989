/*
 * DTO with a typed, read-only Id; the key type is covariant.
 */
namespace RALVALOR.Core.Persistence
{
    public interface IDto<out TKey> : IDto
    {
        public TKey Id { get; }
    }
}
