/*
 * Gives an object a read-only integer Id.
 */
namespace RALVALOR.Core.Models
{
    public interface IIdentifiable
    {
        int Id { get; }
    }
}
