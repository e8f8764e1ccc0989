/*
 * A handler type that receives a whole set of tags.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models
{
    public delegate void TagsChangedHandler(ISet<Tag> tags);
}
