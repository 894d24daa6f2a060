using System;
namespace PWBaseAddin.HelperClasses
{
    /// <summary>
    /// generic custom action parameter class based on basic class clsActionParameter
    /// </summary>
    /// <typeparam name="TResult1">type of result 1</typeparam>
    /// <typeparam name="TResult2">type of result 2</typeparam>
    /// <typeparam name="TResult3">type of result 3</typeparam>
    /// <typeparam name="TResult4">type of result 4</typeparam>
    internal class clsActionParameterResult4<TResult1, TResult2, TResult3, TResult4> : clsActionParameter
    {
        /// <summary>
        /// The fields are readonly and set only by the constructor, so the action sees exactly the
        /// values given at Begin time. For initialise they hold, in order, the window, the source,
        /// the UI type and the type info.
        /// </summary>
        public readonly TResult1 Result1;
        public readonly TResult2 Result2;
        public readonly TResult3 Result3;
        public readonly TResult4 Result4;
        
        /// <summary>
        /// constructor sets asynchron result, user idetifier, and result 1, result 2, result 3, and result 4
        /// </summary>
        /// <param name="asyncresult">asynchron result</param>
        /// <param name="invokeid">user identifier</param>
        /// <param name="result1">result 1</param>
        /// <param name="result2">result 2</param>
        /// <param name="result3">result 3</param>
        /// <param name="result4">result 4</param>
        public clsActionParameterResult4(IAsyncResult asyncresult, string invokeid,TResult1 result1, TResult2 result2, TResult3 result3, TResult4 result4)
            : base(asyncresult, invokeid)
        {
            Result1 = result1;
            Result2 = result2;
            Result3 = result3;
            Result4 = result4;
        }


    }
}
