using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace ClassLibrary1
{
    public class PolylineReverse
    {
        /// <summary>
        /// Turns the polyline round in place: the last vertex becomes the first. Each arc keeps its
        /// shape, so its bulge moves with its segment and changes sign.
        /// </summary>
        public static void ReversePolylineDirection(Polyline pline)
        {
            int n = pline.NumberOfVertices;
            Point2d[] points = new Point2d[n];
            double[] bulges = new double[n];
            for (int i = 0; i < n; i++)
            {
                points[i] = pline.GetPoint2dAt(i);
                bulges[i] = pline.GetBulgeAt(i);
            }
            for (int i = 0; i < n; i++)
            {
                pline.SetPointAt(i, points[n - 1 - i]);
                pline.SetBulgeAt(i, i < n - 1 ? -bulges[n - 2 - i] : -bulges[n - 1]);
            }
        }
    }
}
