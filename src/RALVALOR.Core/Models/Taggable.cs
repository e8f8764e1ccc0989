/*
 * Default ITaggable backed by a HashSet. Adding a tag that is already present, or removing one
 * that is absent, is ignored and raises no events.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models
{
    public class Taggable : ITaggable
    {
        public event TagsChangedHandler OnTagsChanged;
        public event TagAddedHandler OnTagAdded;

        public void Add(Tag tag)
        {
            if (Tags.Contains(tag)) return;
            Tags.Add(tag);
            // OnTagsChanged fires before OnTagAdded and receives the live set itself. Removals
            // raise only OnTagsChanged.
            OnTagsChanged?.Invoke(Tags);
            OnTagAdded?.Invoke(tag);
        }

        public void Remove(Tag tag)
        {
            if (!Tags.Contains(tag)) return;
            Tags.Remove(tag);
            OnTagsChanged?.Invoke(Tags);
        }

        public ISet<Tag> Tags { get; } = new HashSet<Tag>();
    }
}
