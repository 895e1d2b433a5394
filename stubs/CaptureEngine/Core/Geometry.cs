// Stand-in for the capture engine's geometry types.
namespace Evsanix.DataCapture.Core.Common.Geometry
{
    public struct PointWithUnit
    {
        public PointWithUnit(float x, float y, MeasureUnit unit)
        {
            X = x;
            Y = y;
            Unit = unit;
        }

        public float X { get; }

        public float Y { get; }

        public MeasureUnit Unit { get; }
    }

    public enum MeasureUnit
    {
        Dip,
        Pixel,
        Fraction,
    }
}
