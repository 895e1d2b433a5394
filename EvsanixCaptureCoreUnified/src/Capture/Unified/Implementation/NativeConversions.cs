/*
 * Extension methods that move enums and points between the shared types and the engine's, in both
 * directions. The enum conversions are plain numeric casts, so they depend on member order alone:
 * FrameSourceState.Starting (value 2) becomes whichever engine member has value 2. Reordering a
 * member on either side changes the mapping without any error. An out-of-range value passes
 * through unchecked, because C# enum casts do not validate.
 */
namespace Evsanix.DataCapture.Core.Capture.Unified.Implementation
{
    using Evsanix.DataCapture.Core.Common.Geometry.Unified;
    using Evsanix.DataCapture.Core.Source.Unified;

    /// <summary>
    /// Conversions between the shared enums and the engine's; each pair lists the same members in
    /// the same order.
    /// </summary>
    internal static class NativeConversions
    {
        public static Source.FrameSourceState ToNative(this FrameSourceState value) => (Source.FrameSourceState)value;

        public static FrameSourceState FromNative(this Source.FrameSourceState value) => (FrameSourceState)value;

        public static Source.TorchState ToNative(this TorchState value) => (Source.TorchState)value;

        public static TorchState FromNative(this Source.TorchState value) => (TorchState)value;

        public static Source.CameraPosition ToNative(this CameraPosition value) => (Source.CameraPosition)value;

        public static CameraPosition FromNative(this Source.CameraPosition value) => (CameraPosition)value;

        public static Source.VideoResolution ToNative(this VideoResolution value) => (Source.VideoResolution)value;

        public static VideoResolution FromNative(this Source.VideoResolution value) => (VideoResolution)value;

        public static Source.FocusGestureStrategy ToNative(this FocusGestureStrategy value) => (Source.FocusGestureStrategy)value;

        public static FocusGestureStrategy FromNative(this Source.FocusGestureStrategy value) => (FocusGestureStrategy)value;

        /// <summary>
        /// A null point maps to null. Otherwise X and Y are copied and the unit is cast by value,
        /// so MeasureUnit.Fraction (2) becomes the engine unit with value 2.
        /// </summary>
        public static Common.Geometry.PointWithUnit? ToNative(this PointWithUnit? value)
        {
            return value is PointWithUnit point ? new Common.Geometry.PointWithUnit(point.X, point.Y, (Common.Geometry.MeasureUnit)point.Unit) : (Common.Geometry.PointWithUnit?)null;
        }

        public static PointWithUnit? FromNative(this Common.Geometry.PointWithUnit? value)
        {
            return value is Common.Geometry.PointWithUnit point ? new PointWithUnit(point.X, point.Y, (MeasureUnit)point.Unit) : (PointWithUnit?)null;
        }
    }
}
