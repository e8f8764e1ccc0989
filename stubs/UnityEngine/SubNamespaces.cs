// Stand-ins for the smaller UnityEngine modules the game calls (Unity engine): object pooling, the localization
// package's selected locale (none chosen here), the event system (no pointer) and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Pool
{
    public interface IObjectPool<T> where T : class
    {
        T Get();
        void Release(T element);
    }

    public class ObjectPool<T> : IObjectPool<T> where T : class
    {
        private readonly Stack<T> _free = new Stack<T>();
        private readonly Func<T> _createFunc;
        private readonly Action<T> _actionOnGet;
        private readonly Action<T> _actionOnRelease;

        public ObjectPool(Func<T> createFunc, Action<T> actionOnGet = null, Action<T> actionOnRelease = null)
        {
            _createFunc = createFunc;
            _actionOnGet = actionOnGet;
            _actionOnRelease = actionOnRelease;
        }

        public T Get()
        {
            var element = _free.Count > 0 ? _free.Pop() : _createFunc();
            _actionOnGet?.Invoke(element);
            return element;
        }

        /// <summary>
        /// Releasing an element twice pushes it twice here. Unity's pool throws on a double release
        /// when its collection check is on, which is the default, and it also caps the free
        /// elements at a maximum size.
        /// </summary>
        public void Release(T element)
        {
            _actionOnRelease?.Invoke(element);
            _free.Push(element);
        }
    }
}

namespace UnityEngine.Localization
{
    public class LocaleIdentifier
    {
        public string Code { get; set; }
    }

    public class Locale
    {
        public string LocaleName { get; set; }
        public LocaleIdentifier Identifier { get; set; }
    }
}

namespace UnityEngine.Localization.Settings
{
    public static class LocalizationSettings
    {
        public static Locale SelectedLocale { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; set; }

        public bool IsPointerOverGameObject() => false;
    }
}
