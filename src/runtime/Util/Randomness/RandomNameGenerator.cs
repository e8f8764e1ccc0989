using System.Collections.Generic;
using System.Linq;

namespace RALVALOR.Core.Util.Randomness
{
    // Tribe names built from a first syllable and a gendered ending.
    public class RandomNameGenerator
    {
        private static readonly string[] Beginnings = { "Ka", "To", "Ru", "Ma", "Ne", "Ol", "Sa", "Ur", "Ba", "Hi", "Ze", "Lo", "Ta", "Gu", "Ye", "Da" };
        private static readonly string[] MaleEndings = { "rok", "gan", "dur", "mak", "tor", "bar", "kun", "rag", "dok", "mun" };
        private static readonly string[] FemaleEndings = { "ra", "la", "nia", "sha", "ina", "mi", "ya", "ela", "wen", "ri" };

        // count distinct names (at most as many as there are combinations)
        public IList<string> RandomNames(int count, Gender gender)
        {
            var endings = gender == Gender.Female ? FemaleEndings : MaleEndings;
            return Beginnings
                .SelectMany(beginning => endings.Select(ending => beginning + ending))
                .TakeRandom(count);
        }
    }
}
