/*
 * Keeps a set of Tags, with add and remove calls, an event for any change, and an event for each
 * added tag.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models
{
    public interface ITaggable
    {
        event TagsChangedHandler OnTagsChanged;
        event TagAddedHandler OnTagAdded;
        void Add(Tag tag);
        
        void Remove(Tag tag);

        ISet<Tag> Tags { get; }
    }
}
