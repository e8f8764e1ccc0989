/*
 * Copies the ritual DTO between the single-item store and GameData; Read stores only when the
 * present flag is set, while Write always sets it.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.EclipseRituals
{
    public class EclipseRitualRepository : SingleRepository<EclipseRitualDto>, IRitualRepository
    {
        public override void Read(GameData data)
        {
            if (data.eclipseRitualPresent)
            {
                Save(data.eclipseRitual);
            }
        }

        public override void Write(GameData data)
        {
            data.eclipseRitualPresent = true;
            data.eclipseRitual = FindOne().Value;
        }
    }
}
