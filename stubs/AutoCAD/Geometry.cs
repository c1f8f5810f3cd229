// Stand-in for AutoCAD's Autodesk.AutoCAD.Geometry (AutoCAD is a host these machines lack):
// a point, and a transform that only carries its origin.
namespace Autodesk.AutoCAD.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }
    }

    public struct CoordinateSystem3d
    {
        internal CoordinateSystem3d(Point3d origin)
        {
            Origin = origin;
        }

        public Point3d Origin { get; private set; }
    }

    public struct Matrix3d
    {
        private readonly Point3d _Origin;

        internal Matrix3d(Point3d origin)
        {
            _Origin = origin;
        }

        public CoordinateSystem3d CoordinateSystem3d
        {
            get { return new CoordinateSystem3d(_Origin); }
        }
    }
}
