/*
 * Wraps Lazy<T> so the value is built on first read. Reload swaps in a fresh Lazy that will
 * rebuild it, disposing the old value first if it was built and is IDisposable.
 */
using System;

namespace IXTEREN.Util.Tipos
{
    /// <summary>
    /// Thread-safe Lazy load values with ability to reload
    /// </summary>
    public class LazyLoad<T>
    {
        private readonly Func<T> _factory;
        private Lazy<T> _lazy;
        private readonly object _lock = new object();

        public LazyLoad(Func<T> factory)
        {
            _factory = factory;
            _lazy = new Lazy<T>(_factory);
        }

        public T Value
        {
            get
            {
                return _lazy.Value;
            }
        }

        public void Reload()
        {
            lock (_lock)
            {
                // dispose old value if required
                if (_lazy.IsValueCreated)
                {
                    var disposable = _lazy.Value as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }

                // A new Lazy is made even when no value was built, so the next read always calls
                // the factory again.
                _lazy = new Lazy<T>(_factory);
            }
        }
    }
}
