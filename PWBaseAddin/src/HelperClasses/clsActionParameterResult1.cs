using System;
namespace PWBaseAddin.HelperClasses
{
    /// <summary>
    /// generic custom action parameter class based on basic class clsActionParameter
    /// </summary>
    /// <typeparam name="TResult1">type of result 1</typeparam>
    internal class clsActionParameterResult1<TResult1> : clsActionParameter
    {
        public readonly TResult1 Result1;

        /// <summary>
        /// constructor sets asynchron result, user idetifier and result 1
        /// </summary>
        /// <param name="asyncresult">asynchron result</param>
        /// <param name="invokeid">user identifier</param>
        /// <param name="result1">result 1</param>
        public clsActionParameterResult1(IAsyncResult asyncresult, string invokeid, TResult1 result1)
            : base(asyncresult, invokeid)
        {
            Result1 = result1;
        }
    }
}
