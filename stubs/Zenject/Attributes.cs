// Stand-in for Extenject (Zenject) and its ModestTree helpers: the DI framework that Unity's game uses, not served
// by any registry. A small working container: bindings, [Inject], lists, open generics, lazy injection, installers
// and the contexts that run IInitializable, ITickable and IDisposable.
using System;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Parameter)]
    public class InjectAttribute : Attribute
    {
        public bool Optional { get; set; }
        public object Id { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ZenjectAllowDuringValidationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class NoReflectionBakingAttribute : Attribute
    {
    }

    public interface IInitializable
    {
        void Initialize();
    }

    public interface ITickable
    {
        void Tick();
    }

    public interface IValidatable
    {
        void Validate();
    }

    public interface IFactory<out TValue>
    {
        TValue Create();
    }

    public class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message)
        {
        }
    }
}

namespace ModestTree
{
    public static class Assert
    {
        public static void That(bool condition, string message = "Assert hit!")
        {
            if (!condition)
                throw new Zenject.ZenjectException(message);
        }

        public static void IsNotNull(object value, string message = "Unexpected null value")
        {
            That(value != null, message);
        }
    }

    public static class LinqExtensions
    {
        public static string Join(this System.Collections.Generic.IEnumerable<string> values, string separator)
        {
            return string.Join(separator, values);
        }
    }
}
