namespace Evsanix.DataCapture.Core.Common.Unified
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Common.Unified.Shared;

    /// <summary>
    /// Current status of the <see cref="DataCaptureContext"/>. Allows to know if the application is setup with
    /// a license that is valid for the current platform (iOS, Android, ...), if the license has expired or if
    /// the application id in the license doesn't match the id of the currently running application
    /// </summary>
    public class ContextStatus
    {
        private readonly ContextStatusAbstract implementation;

        /// <summary>
        /// Null is rejected here, so the properties below never see a null implementation.
        /// </summary>
        internal ContextStatus(ContextStatusAbstract implementation)
        {
            // The implementation is fixed at construction; every property reads through to it.
            this.implementation = ArgumentValidation.RequireNotNull<ContextStatusAbstract>(implementation, nameof(implementation));
        }

        /// <summary>
        /// A message that contains more information about the current status.
        /// </summary>
        public string Message => this.implementation.Message;

        /// <summary>
        /// The code of the current status. The code follows the HTTP status code specification.
        /// If the code is <see cref="HttpStatusCode.OK"/>, the status is valid.
        /// </summary>
        public uint Code => this.implementation.Code;

        /// <summary>
        /// If the status is for an aktiv context.
        /// </summary>
        public bool Valid => this.implementation.IsValid;      
    }
}
