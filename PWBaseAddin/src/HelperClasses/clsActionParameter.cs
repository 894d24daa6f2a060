using System;
namespace PWBaseAddin.HelperClasses
{
    /// <summary>
    /// basic action parameter class: carries the asynchron result of a Begin call to the action
    /// that clsAsyncResultFactory runs
    /// </summary>
    internal class clsActionParameter
    {
        public readonly IAsyncResult AsyncResult;

        /// <summary>
        /// constructor sets asynchron result and user identifier
        /// </summary>
        /// <param name="asyncresult">asynchron result</param>
        /// <param name="invokeid">user identifier</param>
        public clsActionParameter(IAsyncResult asyncresult, string invokeid)
        {
            AsyncResult = asyncresult;
        }
    }
}
