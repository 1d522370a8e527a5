using System;
using System.Threading;
using System.Threading.Tasks;

namespace IXTEREN.Util
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Runs async code synchronously on the thread pool without capturing the caller's context;
        /// exceptions are rethrown unwrapped.
        /// </summary>
        public static TResult RunSync<TResult>(Func<Task<TResult>> func)
        {
            var prevCtx = SynchronizationContext.Current;
            try
            {
                // Ensure we don't use a sync context so it should finish up in the thread pool
                SynchronizationContext.SetSynchronizationContext(null);
    
                return Task.Run(func).GetAwaiter().GetResult();
            }
            finally
            {
                // Restored even when the task throws.
                SynchronizationContext.SetSynchronizationContext(prevCtx);
            }
        }
    }
}
