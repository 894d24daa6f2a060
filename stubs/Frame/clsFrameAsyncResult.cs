// Stand-in for the host frame program (not here): the result of one of its Begin calls,
// completed later on the GUI thread.
using System;
using System.Threading;
using PWID.Interfaces;

namespace Frame
{
    internal class clsFrameAsyncResult : IAsyncResult
    {
        private readonly AsyncCallback m_Callback;
        private readonly object m_State;
        private readonly ManualResetEvent m_WaitHandle = new ManualResetEvent(false);
        private bool m_Completed = false;
        private object m_Result = null;
        private readonly string m_Request;

        public clsFrameAsyncResult(AsyncCallback callback, object state, string request = "")
        {
            m_Callback = callback;
            m_State = state;
            m_Request = request;
        }

        /// <summary> A result that completes with the value once the GUI thread gets to it.</summary>
        public static IAsyncResult Post(IPACTwareGUIThreadInvoker invoker, object value, AsyncCallback callback, object state,
            string request = "")
        {
            clsFrameAsyncResult result = new clsFrameAsyncResult(callback, state, request);
            invoker.BeginInvoke(new Action<object>(result.Complete), value);
            return result;
        }

        /// <summary> The value of a completed result. As in the host, the End call of a named
        /// request (the frame's window requests) takes only a result of that request.</summary>
        public static object End(IAsyncResult result, string request = "")
        {
            clsFrameAsyncResult frameresult = (clsFrameAsyncResult)result;
            if (frameresult.m_Request != request)
            {
                throw new ArgumentException("The result belongs to another request");
            }
            return frameresult.m_Result;
        }

        public void Complete(object value)
        {
            m_Result = value;
            m_Completed = true;
            m_WaitHandle.Set();
            if (m_Callback != null)
            {
                m_Callback(this);
            }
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
                return false;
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
