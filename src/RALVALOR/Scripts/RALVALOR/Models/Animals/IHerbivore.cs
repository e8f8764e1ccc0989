/*
 * Marker type for herbivore animals; it adds no members to IAnimal.
 */
namespace RALVALOR.Core.Models.Animals
{
    public interface IHerbivore : IAnimal
    {
    }
}
