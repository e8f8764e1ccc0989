/*
 * Moves a repository's data to and from a GameData instance through Read and Write.
 */
namespace RALVALOR.Core.Persistence
{
    public interface IRepository
    {
        void Read(GameData data);
        void Write(GameData data);
    }
}
