using System;
using System.Threading;
using PWID.Interfaces;
namespace PWBaseAddin.HelperClasses
{
    /// <summary>
    /// runs the action of a Begin call and ends it
    /// </summary>
    internal static class clsAsyncResultFactory
    {
        /// <summary>
        /// runs the action with the parameter on the GUI thread through the invoker, or on the thread
        /// pool when there is no invoker
        /// </summary>
        /// <returns>the asynchron result of the parameter</returns>
        public static IAsyncResult StartAction(clsActionParameter parameter, WaitCallback action, IPACTwareGUIThreadInvoker guithreadinvoker)
        {
            if (guithreadinvoker != null)
            {
                guithreadinvoker.BeginInvoke(action, parameter);
            }
            else
            {
                ThreadPool.QueueUserWorkItem(action, parameter);
            }
            return parameter.AsyncResult;
        }

        /// <summary>
        /// ends an action whose asynchron result is a clsAsyncResult&lt;bool&gt;
        /// </summary>
        public static bool EndActionBool(IAsyncResult asyncresult)
        {
            return ((clsAsyncResult<bool>)asyncresult).EndInvoke();
        }
    }
}
