/*
 * Wraps a Zenject LazyInject<T> behind ILazyInject<T>, forwarding Value and validation, and
 * registers each instance with LazyInjectDelegateDisposer on construction.
 */
namespace RALVALOR.Core.Util.Zenject
{
    using ModestTree;
    using global::Zenject;

    [ZenjectAllowDuringValidation]
    [NoReflectionBaking]
    public class LazyInjectDelegate<T> : ILazyInject<T>, IValidatable, ILazyInjectDelegate, System.IDisposable
    {
        private LazyInject<T> _lazyInject;

        [Inject]
        public LazyInjectDelegate(LazyInject<T> lazyInject)
        {
            _lazyInject = lazyInject;
            LazyInjectDelegateDisposer.Add(this);
        }

        public T Value => _lazyInject.Value;

        void IValidatable.Validate()
        {
            ((IValidatable) _lazyInject).Validate();
        }

        public void Dispose()
        {
            _lazyInject.Dispose();
            // After Dispose the field is null, so Value or Validate throw NullReferenceException.
            _lazyInject = null;
        }
    }
}
