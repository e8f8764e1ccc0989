/*
 * Stores a new value and raises its event only when Equals reports it differs from the previous
 * one; the unused receiver just enables this.UpdateAndEmitEvent calls.
 */
using System;

namespace RALVALOR.Core.Models.Graphics.Profiles
{
    public static class GraphicsProfileEntryExtensions
    {
        public static void UpdateAndEmitEvent<TData, T>(
            this IGraphicsProfileEntry<TData> _,
            T previousValue,
            T newValue,
            Action<T> setter,
            Action<T> eventFunc
        ) where T : struct, IEquatable<T>
        {
            if (previousValue.Equals(newValue))
            {
                return;
            }
            
            // The setter runs first, so handlers that read the property see the new value.
            setter(newValue);
            eventFunc(newValue);
        }
    }
}
