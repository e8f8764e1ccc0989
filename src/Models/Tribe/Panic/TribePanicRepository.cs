/*
 * Moves the panic DTO between the shared GameData object and this single-entry store. Read stores
 * data.tribePanic, and Write copies the stored entry back.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tribe.Panic
{
    public class TribePanicRepository : SingleRepository<TribePanicDto>, ITribePanicRepository
    {
        public override void Read(GameData data)
        {
            Save(data.tribePanic);
        }

        public override void Write(GameData data)
        {
            data.tribePanic = FindOne().Value;
        }

    }
}
