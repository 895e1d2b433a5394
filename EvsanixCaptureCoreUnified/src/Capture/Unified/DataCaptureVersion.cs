namespace Evsanix.DataCapture.Core.Capture.Unified
{
    using Evsanix.DataCapture.Core.Additions;
    using Evsanix.DataCapture.Core.Capture.Unified.Shared;
    using System;

    /// <summary>
    /// Provides various information about the capabilities of the Evsanix SDK like <see cref="Version"/>.
    /// </summary>
    public class DataCaptureVersion
    {
        /// <summary>
        /// Return true if DataCaptureVersion is supported on this platform.
        /// </summary>
        /// <exception cref="NotImplementedException">At design time the 'IsSupported' property will thrown a <see cref="NotImplementedException"/> exception.</exception>
        public static bool IsSupported => Factory.IsSupported;

        /// <summary>
        /// Returns current <see cref="DataCaptureContext"/> version.
        /// </summary>
        public static string Version => Current.Version;

        /// <summary>
        /// PublicationOnly lets racing threads each run Factory.Create, and the first result to be
        /// published is kept. A factory that throws is retried on the next access instead of
        /// caching the exception.
        /// </summary>
        private static readonly System.Lazy<DataCaptureVersionAbstract> implementation = new System.Lazy<DataCaptureVersionAbstract>(() => { return Factory.Create(); }, System.Threading.LazyThreadSafetyMode.PublicationOnly);

        /// <summary>
        /// A null result from the factory is cached. Every later access then throws the
        /// not-implemented error.
        /// </summary>
        internal static DataCaptureVersionAbstract Current => implementation.Value ?? throw ArgumentValidation.NotImplementedInReferenceAssembly();

        /// <summary>
        /// Replacing the factory after Version has first been read has no effect, because the value
        /// is already cached.
        /// </summary>
        internal static DataCaptureVersionFactory Factory { get; set; } = new DataCaptureVersionFactory();
        
    }
}
