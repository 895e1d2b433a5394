namespace Evsanix.DataCapture.Core.Common.Geometry.Unified
{
    /// <summary>
    /// A point whose coordinates are given in one <see cref="MeasureUnit"/>.
    /// </summary>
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
