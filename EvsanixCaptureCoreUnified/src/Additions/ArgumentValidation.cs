namespace Evsanix.DataCapture.Core.Additions
{
    using System;

    /// <summary>
    /// Argument checks and the error raised where a platform implementation is missing.
    /// </summary>
    internal static class ArgumentValidation
    {
        public static T RequireNotNull<T>(T value, string name) where T : class
        {
            return value ?? throw new ArgumentNullException(name);
        }

        public static NotImplementedException NotImplementedInReferenceAssembly()
        {
            return new NotImplementedException("This functionality is not implemented in the portable version of this assembly. You should reference the platform-specific package from your main application project.");
        }
    }
}
