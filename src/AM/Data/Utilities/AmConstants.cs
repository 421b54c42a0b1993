namespace AM.Data.Utilities
{
    /// <summary>
    /// Names of the groups the action menu sorts its commands into.
    /// </summary>
    public static class AmConstants
    {
        public const string General = "General";

        public const string Connection = "Connection";

        public const string Errors = "Errors";

        public const string Logging = "Logging";
    }
}
