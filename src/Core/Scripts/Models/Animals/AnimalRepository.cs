/*
 * Groups the herd and antelope repositories with the shared next-id counter and moves all three in
 * and out of the animals section of GameData together.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Animals
{
  public class AnimalRepository : IAnimalRepository
  {
    /// <summary>
    /// Starts at 1 for a new game; Read replaces it with the saved counter so ids already in use
    /// are not handed out again.
    /// </summary>
    public int NextId { get; set; } = 1;
    public IHerdRepository Herds { get; } = new HerdRepository();
    public IAntelopeRepository Antelopes { get; } = new AntelopeRepository();

    public void RemoveAll()
    {
      Herds.RemoveAll();
      Antelopes.RemoveAll();
    }

    public void Read(GameData data)
    {
      NextId = data.animals.nextId;

      Herds.Read(data);
      Antelopes.Read(data);
    }

    public void Write(GameData data)
    {
      data.animals.nextId = NextId;

      Herds.Write(data);
      Antelopes.Write(data);
    }
  }
}
