using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace AsyncFunc
{
    /// <summary>
    /// The outcome of a function run by AsyncFunc: its result, or the exception it threw.
    /// </summary>
    public class AsyncFuncCompletedEventArgs<TResult> : AsyncCompletedEventArgs
    {
        private readonly TResult result;

        public AsyncFuncCompletedEventArgs(TResult Result, Exception Error, bool Cancelled, object UserState)
            : base(Error, Cancelled, UserState)
        {
            result = Result;
        }

        /// <summary>The value the function returned; throws where it failed.</summary>
        public TResult Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return result;
            }
        }
    }

    public delegate void AsyncFuncCompletedEventHandler<TResult>(object sender, AsyncFuncCompletedEventArgs<TResult> e);

    /// <summary>
    /// Runs a function of one argument on a pool thread; Completed is raised when it ends, with
    /// its result or the exception it threw.
    /// </summary>
    public class AsyncFunc<TArgument, TResult>
    {
        private readonly Func<TArgument, TResult> function;

        public event AsyncFuncCompletedEventHandler<TResult> Completed;

        public AsyncFunc(Func<TArgument, TResult> Function)
        {
            function = Function;
        }

        /// <summary>Starts the function with the argument and returns at once.</summary>
        public void InvokeAsync(TArgument Argument)
        {
            Task.Run(() =>
            {
                TResult result = default(TResult);
                Exception error = null;
                try
                {
                    result = function(Argument);
                }
                catch (Exception Ex)
                {
                    error = Ex;
                }
                Completed?.Invoke(this, new AsyncFuncCompletedEventArgs<TResult>(result, error, false, Argument));
            });
        }
    }
}
