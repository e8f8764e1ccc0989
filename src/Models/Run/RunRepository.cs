/*
 * Moves the single RunDto between the GameData save container and the repository: Read stores
 * data.run, and Write copies the stored value back into data.run.
 */
using RALVALOR.Core.Persistence;
using Zenject;

namespace RALVALOR.Core.Models.Run
{
    public class RunRepository : SingleRepository<RunDto>, IRunRepository
    {
        public override void Read(GameData data)
        {
            Save(data.run);
        }

        public override void Write(GameData data)
        {
            data.run = FindOne().Value;
        }
    }
}
