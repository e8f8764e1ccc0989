namespace RALVALOR.Core.Persistence
{
    // What is saved with the game: repositories hold and write only DTOs.
    public interface IDto
    {
    }
}
