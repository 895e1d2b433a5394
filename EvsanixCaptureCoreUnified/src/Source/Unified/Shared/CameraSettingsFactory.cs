/*
 * Creates the implementation behind shared camera settings. The class is public, but its
 * constructor and Create are internal, so code outside this assembly can read IsSupported but
 * cannot create a factory or derive from it.
 */
using Evsanix.DataCapture.Core.Source.Unified.Implementation;

namespace Evsanix.DataCapture.Core.Source.Unified.Shared
{
    /// <summary>
    /// Factory for CameraSettings.
    /// </summary>
    public class CameraSettingsFactory
    {
        internal CameraSettingsFactory()
        {
        }

        public virtual bool IsSupported => true;

        internal virtual CameraSettingsAbstract Create(CameraSettings settings) => new CameraSettingsImplementation(settings);
    }
}
