// Stand-in for the RTree library, not the library itself: the members that ClassLibrary1 calls, over a
// plain list of rectangles searched one by one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RTree
{
    public class Point
    {
        public Point(float x, float y, float z) { X = x; Y = y; Z = z; }
        public float X { get; }
        public float Y { get; }
        public float Z { get; }
    }

    public class Rectangle
    {
        public Rectangle(float x1, float y1, float x2, float y2, float z1, float z2)
        {
            MinX = Math.Min(x1, x2); MaxX = Math.Max(x1, x2);
            MinY = Math.Min(y1, y2); MaxY = Math.Max(y1, y2);
            MinZ = Math.Min(z1, z2); MaxZ = Math.Max(z1, z2);
        }
        public float MinX { get; }
        public float MinY { get; }
        public float MinZ { get; }
        public float MaxX { get; }
        public float MaxY { get; }
        public float MaxZ { get; }

        /// <summary>From the point to the nearest point of the rectangle; 0 inside it.</summary>
        public float Distance(Point p)
        {
            float dx = Math.Max(0, Math.Max(MinX - p.X, p.X - MaxX));
            float dy = Math.Max(0, Math.Max(MinY - p.Y, p.Y - MaxY));
            float dz = Math.Max(0, Math.Max(MinZ - p.Z, p.Z - MaxZ));
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
    }

    public class RTree<T>
    {
        readonly List<KeyValuePair<Rectangle, T>> entries = new List<KeyValuePair<Rectangle, T>>();

        public void Add(Rectangle r, T item) => entries.Add(new KeyValuePair<Rectangle, T>(r, item));

        /// <summary>The items at the least distance from the point, if that distance is at most
        /// furthestDistance; otherwise none.</summary>
        public List<T> Nearest(Point p, float furthestDistance)
        {
            if (entries.Count == 0) return new List<T>();
            float least = entries.Min(e => e.Key.Distance(p));
            if (least > furthestDistance) return new List<T>();
            return entries.Where(e => e.Key.Distance(p) == least).Select(e => e.Value).ToList();
        }
    }
}
