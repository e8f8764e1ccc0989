/*
 * Callback that receives the set of hidden decoration categories.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.TileDecorations;

namespace RALVALOR.Core.Models.Graphics.Profiles.Decorations
{
    public delegate void HiddenDecorationCategoriesChangedHandler(ISet<DecorationCategory> hiddenCategories);
}
