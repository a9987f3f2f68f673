namespace Draderel.Common.Settings.Access
{
    public static class JTLAccessExtension
    {
        /// <summary>
        /// True for a missing access and for one without server, user or password.
        /// </summary>
        public static bool IsNullOrEmpty(JTLAccess access) => access == null || access.IsNullOrEmpty();
    }
}
