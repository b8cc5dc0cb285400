using System;

namespace sk.allanix.sphere.environment
{
    /// <summary>
    ///  Local coordination system of an element
    /// </summary>
    public struct CoordSys
    {
        // Axes of the local coordination system
        public PointEx X;
        public PointEx Y;
        public PointEx Z;
    }
}
