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
        public Point3d Add(Vector3d v) => this + v;
        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Point3d operator -(Point3d p, Vector3d v) => new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public override string ToString() => "(" + X + "," + Y + "," + Z + ")";
    }

    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    /// <summary>A move: the only transformation that the plug-in's blocks use.</summary>
    public struct Matrix3d
    {
        readonly Vector3d offset;
        Matrix3d(Vector3d offset) { this.offset = offset; }
        public static Matrix3d Displacement(Vector3d v) => new Matrix3d(v);
        internal Point3d Apply(Point3d p) => p + offset;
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
