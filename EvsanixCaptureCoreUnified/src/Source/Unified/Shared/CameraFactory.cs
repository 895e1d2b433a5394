/*
 * Each Create overload builds a CameraImplementation and passes it through one check, so any
 * overload can yield null. Callers must handle null before using the camera.
 */
using Evsanix.DataCapture.Core.Source.Unified.Implementation;

namespace Evsanix.DataCapture.Core.Source.Unified.Shared
{
    /// <summary>
    /// Factory for Camera. Returns null where the device has no such camera.
    /// </summary>
    internal class CameraFactory
    {
        public virtual bool IsSupported => true;

        public virtual CameraAbstract Create(Camera camera) => Found(new CameraImplementation(camera));

        public virtual CameraAbstract Create(Camera camera, CameraSettings settings) => Found(new CameraImplementation(camera, settings));

        public virtual CameraAbstract Create(Camera camera, CameraPosition position) => Found(new CameraImplementation(camera, position));

        /// <summary>
        /// An implementation whose PlatformImpl is null is dropped, and the caller gets null
        /// instead of a camera without an engine object behind it.
        /// </summary>
        private static CameraAbstract Found(CameraImplementation implementation) => implementation.PlatformImpl == null ? null : implementation;
    }
}
