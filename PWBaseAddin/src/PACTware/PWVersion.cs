namespace PACTware
{
    /// <summary>
    /// CVERSION is fixed text and is not read from assembly metadata, so it does not follow the
    /// assembly version.
    /// </summary>
    static class PWVersion
    {
        /// <summary>
        /// final product version of PACTware
        /// </summary>
        public const string CVERSION = "5.0.2.16";
        public const string CCOMPANY = "Example Tooling Association";
        public const string CCOPYRIGHT = "Copyright © Example Tooling Association";
    }
}
