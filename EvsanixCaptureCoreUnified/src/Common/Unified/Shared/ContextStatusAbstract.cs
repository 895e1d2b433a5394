namespace Evsanix.DataCapture.Core.Common.Unified.Shared
{
    /// <summary>
    /// Describes the framework neutral abstract API for <see cref="ContextStatus"/>.
    /// </summary>
    internal abstract class ContextStatusAbstract
    {
        /// <summary>
        /// A message that contains more information about the current status.
        /// </summary>
        public abstract string Message { get; }

        /// <summary>
        /// The code of the current status. The code follows the HTTP status code specification.
        /// If the code is <see cref="HttpStatusCode.OK"/>, the status is valid.
        /// </summary>
        public abstract uint Code { get; }

        /// <summary>
        /// If the status is for an aktiv context.
        /// </summary>
        public abstract bool IsValid { get; }
    }
}
