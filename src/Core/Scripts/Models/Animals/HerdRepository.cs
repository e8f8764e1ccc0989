/*
 * Two repositories that copy DTO lists between GameData and their own storage, one for herds and
 * one for antelopes: Read stores every saved entry, and Write replaces the saved list with all
 * entries held.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Animals
{
  public class HerdRepository : Repository<int, HerdDto>, IHerdRepository
  {
    public override void Read(GameData data) { SaveAll(data.animals.herds); }

    public override void Write(GameData data) { data.animals.herds = FindAll().ToList(); }
  }

  public class AntelopeRepository : Repository<int, AntelopeDto>, IAntelopeRepository
  {
    public override void Read(GameData data) { SaveAll(data.animals.antelopes); }

    public override void Write(GameData data) { data.animals.antelopes = FindAll().ToList(); }
  }
}
