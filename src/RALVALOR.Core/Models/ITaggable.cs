/*
 * Contract for an object holding a set of tags, with one event for any change to the set and one
 * for each added tag.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models
{
    public interface ITaggable
    {
        ISet<Tag> Tags { get; }
        void Add(Tag tag);
        void Remove(Tag tag);
        event TagsChangedHandler OnTagsChanged;
        event TagAddedHandler OnTagAdded;
    }

    public delegate void TagsChangedHandler(ISet<Tag> tags);

    public delegate void TagAddedHandler(Tag tag);
}
