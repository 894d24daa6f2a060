/*
 * Holds the outcome of one Begin call. The code doing the work completes it through one of the
 * SetAsCompleted overloads, which store the result or the exception and then run the shared
 * completion step. That step marks the result done, signals the wait handle and then calls the
 * callback given at construction, on the completing thread. EndInvoke blocks on the wait handle,
 * so it may be called before or after completion, and then returns the stored result or throws the
 * stored exception.
 */
using System;
using System.Threading;
namespace PWBaseAddin.HelperClasses
{
    /// <summary>
    /// asynchron result of a Begin call: completed once with a result or an exception, which the
    /// End call then returns or throws
    /// </summary>
    /// <typeparam name="TResult">type of the result</typeparam>
    internal class clsAsyncResult<TResult> : IAsyncResult
    {
        private readonly AsyncCallback m_Callback;
        private readonly object m_State;
        /// <summary>
        /// Starts unsignalled and only Complete sets it; being a manual-reset event it stays set,
        /// so every later wait returns at once.
        /// </summary>
        private readonly ManualResetEvent m_WaitHandle = new ManualResetEvent(false);
        private bool m_Completed = false;
        private bool m_CompletedSynchronously = false;
        /// <summary>
        /// Stays default(TResult), for example false for bool, when completion is by exception.
        /// </summary>
        private TResult m_Result;
        private Exception m_Exception = null;

        public clsAsyncResult(AsyncCallback callback, object state)
        {
            m_Callback = callback;
            m_State = state;
        }

        public void SetAsCompleted(TResult result, bool completedsynchronously)
        {
            m_Result = result;
            Complete(completedsynchronously);
        }

        public void SetAsCompleted(Exception exception, bool completedsynchronously)
        {
            m_Exception = exception;
            Complete(completedsynchronously);
        }

        private void Complete(bool completedsynchronously)
        {
            m_CompletedSynchronously = completedsynchronously;
            m_Completed = true;
            // The handle is signalled before the callback runs, so a callback that calls EndInvoke
            // returns at once instead of waiting.
            m_WaitHandle.Set();

            if (m_Callback != null)
            {
                m_Callback(this);
            }
        }

        /// <summary>
        /// waits for the completion, then returns the result or throws the exception
        /// </summary>
        public TResult EndInvoke()
        {
            m_WaitHandle.WaitOne();
            // A stored exception takes precedence over the result.
            if (m_Exception != null)
            {
                throw m_Exception;
            }
            return m_Result;
        }

        public object AsyncState
        {
            get
            {
                return m_State;
            }
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                return m_WaitHandle;
            }
        }

        public bool CompletedSynchronously
        {
            get
            {
                return m_CompletedSynchronously;
            }
        }

        public bool IsCompleted
        {
            get
            {
                return m_Completed;
            }
        }
    }
}
