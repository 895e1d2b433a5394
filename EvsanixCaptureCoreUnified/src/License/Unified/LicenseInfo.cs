namespace Evsanix.DataCapture.Core.License.Unified
{
    /// <summary>
    /// Information about the license a <see cref="Evsanix.DataCapture.Core.Capture.Unified.DataCaptureContext"/> was created with.
    /// </summary>
    public class LicenseInfo
    {
        internal LicenseInfo(Evsanix.DataCapture.Core.License.LicenseInfo nativeInstance)
        {
            PlatformImpl = nativeInstance;
        }

        internal Evsanix.DataCapture.Core.License.LicenseInfo PlatformImpl { get; }
    }
}
