/*
 * Holds an optional value in a readonly struct with an explicit presence flag, plus a non-generic
 * Optional with factory methods. Reference-type values are present unless null, while OfEnum and
 * the int, float, double and bool factories mark the value present even when it equals its
 * default, so 0 or false still counts. Map, FlatMap and Filter chain operations and return the
 * empty case without calling the delegate when nothing is present.
 */
using System;
using System.Collections.Generic;

namespace RALVALOR.Core.Util
{
    public struct Optional
    {
        public static Optional<TResult> Empty<TResult>()
        {
            return Optional<TResult>.Empty;
        }

        public static Optional<TResult> Of<TResult>(TResult value) where TResult : class
        {
            return new Optional<TResult>(value);
        }
        
        public static Optional<TResult> OfEnum<TResult>(TResult value) where TResult : Enum
        {
            return new Optional<TResult>(value, true);
        }

        public static Optional<int> Of(int value)
        {
            return new Optional<int>(value, true);
        }

        public static Optional<float> Of(float value)
        {
            return new Optional<float>(value, true);
        }

        public static Optional<double> Of(double value)
        {
            return new Optional<double>(value, true);
        }

        public static Optional<bool> Of(bool value)
        {
            return new Optional<bool>(value, true);
        }
    }

    public readonly struct Optional<T>
    {
        /// <summary>
        /// Built through the inferring constructor with default, so IsPresent is false.
        /// </summary>
        internal static readonly Optional<T> Empty = new Optional<T>(default);
        
        private readonly T _value;
        public bool IsPresent { get; }
        public bool IsEmpty => !IsPresent;

        public T Value
        {
            get
            {
                // Throws whenever the Optional is empty; callers test IsPresent or use OrElse,
                // OrElseGet or IfPresent instead.
                if (!IsPresent) throw new InvalidOperationException("value must not be null when calling Value");
                return _value;
            }
        }

        /// <summary>
        /// Presence is inferred: a value equal to default(T) counts as empty, so null for classes
        /// and 0 for numeric value types.
        /// </summary>
        internal Optional(T value)
        {
            _value = value;
            IsPresent = !EqualityComparer<T>.Default.Equals(_value, default);
        }
        
        internal Optional(T value, bool isPresent)
        {
            _value = value;
            IsPresent = isPresent;
        }

        /// <summary>
        /// The result goes through Optional.Of, so a mapping that returns null yields an empty
        /// Optional.
        /// </summary>
        public Optional<TResult> Map<TResult>(Func<T, TResult> mapping) where TResult : class
        {
            return IsPresent ? Optional.Of(mapping.Invoke(_value)) : Optional.Empty<TResult>();
        }
        
        public Optional<TResult> MapEnum<TResult>(Func<T, TResult> mapping) where TResult : Enum
        {
            return IsPresent ? Optional.OfEnum(mapping.Invoke(_value)) : Optional.Empty<TResult>();
        }
        
        public Optional<int> Map(Func<T, int> mapping)
        {
            return IsPresent ? Optional.Of(mapping.Invoke(_value)) : Optional<int>.Empty;
        }

        public Optional<float> Map(Func<T, float> mapping)
        {
            return IsPresent ? Optional.Of(mapping.Invoke(_value)) : Optional<float>.Empty;
        }

        public Optional<double> Map(Func<T, double> mapping)
        {
            return IsPresent ? Optional.Of(mapping.Invoke(_value)) : Optional<double>.Empty;
        }

        public Optional<bool> Map(Func<T, bool> mapping)
        {
            return IsPresent ? Optional.Of(mapping.Invoke(_value)) : Optional<bool>.Empty;
        }

        /// <summary>
        /// The mapping's own Optional is returned as it is, so the mapping decides presence.
        /// </summary>
        public Optional<TResult> FlatMap<TResult>(Func<T, Optional<TResult>> mapping)
        {
            return IsPresent ? mapping.Invoke(_value) : Optional.Empty<TResult>();
        }
        
        public Optional<T> Filter(Func<T, bool> predicate)
        {
            if (IsEmpty) return this;
            return predicate(_value) ? this : Empty;
        }

        public void IfPresent(Action<T> action)
        {
            if (IsPresent) action.Invoke(_value);
        }
        
        public void IfPresentOrElse(Action<T> action, Action elseAction)
        {
            if (IsPresent) action.Invoke(_value);
            else elseAction.Invoke();
        }
        
        public T OrElseGet(Func<T> valueFunc)
        {
            return IsPresent ? _value : valueFunc.Invoke();
        }
        
        public T OrElse(T other)
        {
            return IsPresent ? _value : other;
        }

        /// <summary>
        /// Presence here depends only on null: for a non-nullable value type, value != null is
        /// true, so assigning 0 gives a present Optional, unlike the one-argument constructor.
        /// </summary>
        public static implicit operator Optional<T>(T value)
        {
            return new Optional<T>(value, value != null);
        }
    }
}
