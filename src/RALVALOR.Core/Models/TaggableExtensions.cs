/*
 * Wraps ITaggable's tag events as UniRx observables; subscribing attaches a handler to the event
 * and disposing the subscription detaches it.
 */
using System;
using System.Collections.Generic;
using UniRx;

namespace RALVALOR.Core.Models
{
    public static class TaggableExtensions
    {
        public static IObservable<ISet<Tag>> OnTagsChangedAsObservable(this ITaggable taggable)
        {
            // StartWith emits the current Tags on subscription, so subscribers receive the present
            // set before any change.
            return Observable.FromEvent<TagsChangedHandler, ISet<Tag>>(
                h => tags => { h(tags); }, h => taggable.OnTagsChanged += h,
                h => taggable.OnTagsChanged -= h).StartWith(taggable.Tags);
        }

        public static IObservable<Tag> OnTagAddedAsObservable(this ITaggable taggable)
        {
            // Emits only tags added after subscribing.
            return Observable.FromEvent<TagAddedHandler, Tag>(h => tag => { h(tag); }, h => taggable.OnTagAdded += h,
                h => taggable.OnTagAdded -= h);
        }
    }
}
