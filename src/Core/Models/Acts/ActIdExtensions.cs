/*
 * Maps an act identifier to presentation and configuration data: a USS class name, three
 * localization keys in the Acts table, and the matching definition from the acts balancing.
 */
using System;
using RALVALOR.Core.Balancings.Acts;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Acts
{
    public static class ActIdExtensions
    {
        /// <summary>
        /// Prefixing keeps act class names apart from other kebab-case class names in style sheets.
        /// </summary>
        public static string ToUssClassName(this ActId id)
        {
            return "act-" + id.ToKebabCase();
        }

        public static LocaKey ToNameLocaKey(this ActId type)
        {
            // The key embeds the enum member name as ToString writes it, so ActId.Two gives
            // "acts.Two.name"; renaming a member changes all three keys.
            return new LocaKey(TableReferenceId.Acts, $"acts.{type}.name");
        }

        public static LocaKey ToCaptionLocaKey(this ActId type)
        {
            return new LocaKey(TableReferenceId.Acts, $"acts.{type}.caption");
        }

        public static LocaKey ToDescriptionLocaKey(this ActId type)
        {
            return new LocaKey(TableReferenceId.Acts, $"acts.{type}.description");
        }

        /// <summary>
        /// Only One to Five map to a definition; any other value, such as an integer cast to ActId,
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static ActDefinition GetBalancing(this ActId id, ActsBalancing balancing)
        {
            return id switch
            {
                ActId.One => balancing.One,
                ActId.Two => balancing.Two,
                ActId.Three => balancing.Three,
                ActId.Four => balancing.Four,
                ActId.Five => balancing.Five,
                _ => throw new ArgumentOutOfRangeException(nameof(id), id, null)
            };
        }
    }
}
