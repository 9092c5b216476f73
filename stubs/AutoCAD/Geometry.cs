// Stand-in for AutoCAD's Autodesk.AutoCAD.Geometry namespace (not AutoCAD itself).
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static Point3d Origin => new Point3d(0, 0, 0);
        public double DistanceTo(Point3d p) => Math.Sqrt((X - p.X) * (X - p.X) + (Y - p.Y) * (Y - p.Y) + (Z - p.Z) * (Z - p.Z));
        public bool IsEqualTo(Point3d p) => DistanceTo(p) < 1e-10;
        public Point3d TransformBy(Matrix3d m) => m.Apply(this);
        public Vector3d GetVectorTo(Point3d p) => new Vector3d(p.X - X, p.Y - Y, p.Z - Z);
        public Point3d Add(Vector3d v) => this + v;
        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Point3d operator -(Point3d p, Vector3d v) => new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static bool operator ==(Point3d a, Point3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Point3d a, Point3d b) => !(a == b);
        public override bool Equals(object o) => o is Point3d p && p == this;
        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() * 31 ^ Z.GetHashCode() * 17;
        public override string ToString() => "(" + X + "," + Y + "," + Z + ")";
    }

    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
        public override string ToString() => "(" + X + "," + Y + ")";
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public static Vector3d operator *(Vector3d v, double f) => new Vector3d(v.X * f, v.Y * f, v.Z * f);
        public static Vector3d operator -(Vector3d v) => new Vector3d(-v.X, -v.Y, -v.Z);
    }

    /// <summary>An affine transformation in the XY plane with a Z offset: rotation, scale, move.</summary>
    public struct Matrix3d
    {
        readonly double a, b, c, d, tx, ty, tz;
        readonly bool set;
        Matrix3d(double a, double b, double c, double d, double tx, double ty, double tz)
        { this.a = a; this.b = b; this.c = c; this.d = d; this.tx = tx; this.ty = ty; this.tz = tz; set = true; }
        public static Matrix3d Identity => new Matrix3d(1, 0, 0, 1, 0, 0, 0);
        public static Matrix3d Displacement(Vector3d v) => new Matrix3d(1, 0, 0, 1, v.X, v.Y, v.Z);
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            double cs = Math.Cos(angle), sn = Math.Sin(angle);
            return new Matrix3d(cs, -sn, sn, cs, center.X - cs * center.X + sn * center.Y, center.Y - sn * center.X - cs * center.Y, 0);
        }
        public static Matrix3d Scaling(double f, Point3d center) => new Matrix3d(f, 0, 0, f, center.X * (1 - f), center.Y * (1 - f), 0);
        internal Point3d Apply(Point3d p)
        {
            if (!set) return p;
            return new Point3d(a * p.X + b * p.Y + tx, c * p.X + d * p.Y + ty, p.Z + tz);
        }
        internal double Scale => set ? Math.Sqrt(Math.Abs(a * d - b * c)) : 1;
        internal double Angle => set ? Math.Atan2(c, a) : 0;
        public Matrix3d PreMultiplyBy(Matrix3d m) => m * this;
        public static Matrix3d operator *(Matrix3d m, Matrix3d n)
        {
            if (!m.set) return n;
            if (!n.set) return m;
            return new Matrix3d(m.a * n.a + m.b * n.c, m.a * n.b + m.b * n.d, m.c * n.a + m.d * n.c, m.c * n.b + m.d * n.d,
                m.a * n.tx + m.b * n.ty + m.tx, m.c * n.tx + m.d * n.ty + m.ty, n.tz + m.tz);
        }
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }
        public void AddExtents(Extents3d e)
        {
            MinPoint = new Point3d(Math.Min(MinPoint.X, e.MinPoint.X), Math.Min(MinPoint.Y, e.MinPoint.Y), Math.Min(MinPoint.Z, e.MinPoint.Z));
            MaxPoint = new Point3d(Math.Max(MaxPoint.X, e.MaxPoint.X), Math.Max(MaxPoint.Y, e.MaxPoint.Y), Math.Max(MaxPoint.Z, e.MaxPoint.Z));
        }
        public void AddPoint(Point3d p) => AddExtents(new Extents3d(p, p));
        public override string ToString() => "(" + MinPoint + "," + MaxPoint + ")";
    }
}
