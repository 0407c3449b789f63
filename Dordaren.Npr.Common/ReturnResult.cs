using System;

namespace Dordaren.Npr.Common
{
    /// <summary>
    /// The error half of a callback result. Notify(Exception) stands here, on the non-generic
    /// base, so that Notify(null) on a ReturnResult&lt;T&gt; means "no result" rather than "no error".
    /// </summary>
    public abstract class ReturnResult
    {
        public Exception Error { get; protected set; }

        public void Notify(Exception error)
        {
            Error = error;

            OnNotify();
        }

        protected abstract void OnNotify();
    }

    /// <summary>
    /// Carries a result, or an error, back to the callback given at construction.
    /// </summary>
    public class ReturnResult<T> : ReturnResult
    {
        private Action<ReturnResult<T>> m_Callback;

        public ReturnResult(Action<ReturnResult<T>> callback)
        {
            m_Callback = callback;
        }

        public T Result { get; private set; }

        public void Notify(T result)
        {
            Result = result;

            OnNotify();
        }

        protected override void OnNotify()
        {
            m_Callback(this);
        }
    }
}
