/*
 * Creates the implementation behind shared context settings, each with its own engine settings
 * object. IsSupported always reports true here, and both members are virtual.
 */
namespace Evsanix.DataCapture.Core.Capture.Unified.Shared
{
    using Evsanix.DataCapture.Core.Capture.Unified.Implementation;

    /// <summary>
    /// Factory for DataCaptureContextSettings.
    /// </summary>
    internal class DataCaptureContextSettingsFactory
    {
        public virtual bool IsSupported => true;

        public virtual DataCaptureContextSettingsAbstract Create()
        {
            return new DataCaptureContextSettingsImplementation();
        }
    }
}
