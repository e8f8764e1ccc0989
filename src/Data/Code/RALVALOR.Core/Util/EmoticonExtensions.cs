/*
 * Builds a sprite tag for every Emoticon value from its kebab-cased name, once at type
 * initialisation, so ToSprite is just a dictionary lookup.
 */
namespace RALVALOR.Core
{
    using System.Collections.Generic;
    using System.Linq;
    using Util;
    
    public static class EmoticonExtensions
    {
        private static readonly IDictionary<Emoticon, string> Sprites = Enums.GetValues<Emoticon>().ToDictionary(
            key => key,
            key => $@"<sprite name=""{key.ToKebabCase(true)}"">");

        public static string ToSprite(this Emoticon emoticon)
        {
            return Sprites[emoticon];
        }
    }
}
