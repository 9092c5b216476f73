// Stand-in for AutoCAD's entities (Autodesk.AutoCAD.DatabaseServices), not AutoCAD itself:
// plain geometry in memory, with extents computed from it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    using ErrorStatus = Autodesk.AutoCAD.Runtime.ErrorStatus;
    using AcException = Autodesk.AutoCAD.Runtime.Exception;

    public enum LineWeight { ByLayer = -1, LineWeight030 = 30 }
    public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2 }

    public abstract class Entity : DBObject
    {
        public string Layer { get; set; }
        public LineWeight LineWeight { get; set; } = LineWeight.ByLayer;
        public abstract Extents3d GeometricExtents { get; }
        internal static Extents3d Around(IEnumerable<Point3d> points)
        {
            Point3d[] pts = points.ToArray();
            if (pts.Length == 0) throw new AcException(ErrorStatus.InvalidInput, "eInvalidExtents");
            Extents3d ext = new Extents3d(pts[0], pts[0]);
            foreach (Point3d p in pts) ext.AddPoint(p);
            return ext;
        }
    }

    public abstract class Curve : Entity
    {
        public virtual Point3d StartPoint { get; set; }
        public virtual Point3d EndPoint { get; set; }
    }

    public class Line : Curve
    {
        public Line() { }
        public Line(Point3d start, Point3d end) { StartPoint = start; EndPoint = end; }
        public double Length => StartPoint.DistanceTo(EndPoint);
        public override Extents3d GeometricExtents => Around(new[] { StartPoint, EndPoint });
    }

    /// <summary>A lightweight polyline: 2D vertices at elevation 0.</summary>
    public class Polyline : Curve
    {
        readonly List<Point2d> vertices = new List<Point2d>();
        readonly List<double> bulges = new List<double>();
        public int NumberOfVertices => vertices.Count;
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            vertices.Insert(index, pt);
            bulges.Insert(index, bulge);
        }
        public Point2d GetPoint2dAt(int index) => vertices[index];
        public Point3d GetPoint3dAt(int index) => new Point3d(vertices[index].X, vertices[index].Y, 0);
        public void SetPointAt(int index, Point2d pt) => vertices[index] = pt;
        public double GetBulgeAt(int index) => bulges[index];
        public void SetBulgeAt(int index, double bulge) => bulges[index] = bulge;
        public override Point3d StartPoint { get => GetPoint3dAt(0); set => vertices[0] = new Point2d(value.X, value.Y); }
        public override Point3d EndPoint { get => GetPoint3dAt(vertices.Count - 1); set => vertices[vertices.Count - 1] = new Point2d(value.X, value.Y); }
        public override Extents3d GeometricExtents => Around(Enumerable.Range(0, vertices.Count).Select(GetPoint3dAt));
    }

    /// <summary>Multiline text at its top left corner; the stand-in measures its lines as DBText does.</summary>
    public class MText : Entity
    {
        public Point3d Location { get; set; }
        string contents = "";
        public string Contents { get => contents; set => contents = value ?? ""; }
        /// <summary>The text without its paragraph codes.</summary>
        public string Text => Contents.Replace("\\P", "\n");
        public double TextHeight { get; set; } = 2.5;
        public override Extents3d GeometricExtents
        {
            get
            {
                string[] lines = Contents.Split(new[] { "\\P" }, StringSplitOptions.None);
                double width = lines.Max(l => DBText.Width(l, TextHeight)), height = lines.Length * TextHeight * 1.667 - TextHeight * 0.667;
                return Around(new[] { new Point3d(Location.X, Location.Y - height, Location.Z), new Point3d(Location.X + width, Location.Y, Location.Z) });
            }
        }
    }

    /// <summary>Single-line text. Left text sits at Position; centred and right text at AlignmentPoint.</summary>
    public class DBText : Entity
    {
        public Point3d Position { get; set; }
        public Point3d AlignmentPoint { get; set; }
        string text = "";
        /// <summary>A null text is kept as an empty one.</summary>
        public string TextString { get => text; set => text = value ?? ""; }
        public double Height { get; set; } = 2.5;
        public ObjectId TextStyleId { get; set; }
        public TextHorizontalMode HorizontalMode { get; set; }
        /// <summary>A fixed table of character widths, as parts of the text height: narrow 0.3,
        /// wide 0.9, every other character 0.6.</summary>
        internal static double Width(string text, double height) =>
            text.Sum(c => "il1.,:;'|!I".IndexOf(c) >= 0 ? 0.3 : "MWmw@".IndexOf(c) >= 0 ? 0.9 : 0.6) * height;
        internal Point3d Anchor => HorizontalMode == TextHorizontalMode.TextLeft ? Position : AlignmentPoint;
        public override Extents3d GeometricExtents
        {
            get
            {
                double w = Width(TextString, Height);
                double left = Anchor.X - (HorizontalMode == TextHorizontalMode.TextRight ? w : HorizontalMode == TextHorizontalMode.TextLeft ? 0 : w / 2);
                return Around(new[] { new Point3d(left, Anchor.Y, Anchor.Z), new Point3d(left + w, Anchor.Y + Height, Anchor.Z) });
            }
        }
    }

    public class AttributeDefinition : DBText
    {
        public string Tag { get; set; } = "";
        public bool Constant { get; set; }
        public bool Invisible { get; set; }
        public bool Verifiable { get; set; }
        public bool LockPositionInBlock { get; set; }
    }

    public class AttributeReference : DBText
    {
        public string Tag { get; set; } = "";
        public bool Invisible { get; set; }

        /// <summary>Takes the definition's tag, text and look, placed through the block's transform.</summary>
        public void SetAttributeFromBlock(AttributeDefinition definition, Matrix3d blockTransform)
        {
            Tag = definition.Tag;
            TextString = definition.TextString;
            Layer = definition.Layer;
            Invisible = definition.Invisible;
            HorizontalMode = definition.HorizontalMode;
            Height = definition.Height;
            Position = definition.Position.TransformBy(blockTransform);
            AlignmentPoint = definition.AlignmentPoint.TransformBy(blockTransform);
        }
    }

    public class AttributeCollection : IEnumerable<ObjectId>
    {
        readonly BlockReference owner;
        internal AttributeCollection(BlockReference owner) { this.owner = owner; }
        IEnumerable<AttributeReference> Live => owner.Children.OfType<AttributeReference>().Where(a => !a.IsErased);
        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            if (owner.Database == null) throw new AcException(ErrorStatus.InvalidInput, "eNoDatabase: the block reference must be added to the database first");
            return owner.Database.Register(attribute, owner);
        }
        public IEnumerator<ObjectId> GetEnumerator() => Live.Select(a => a.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BlockReference : Entity
    {
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
            AttributeCollection = new AttributeCollection(this);
        }
        public Point3d Position { get; set; }
        public ObjectId BlockTableRecord { get; set; }
        public UnitsValue BlockUnit { get; set; }
        public AttributeCollection AttributeCollection { get; private set; }
        public string Name => ((BlockTableRecord)BlockTableRecord.Target).Name;

        /// <summary>From block coordinates to the drawing: the blocks are neither turned nor scaled.</summary>
        public Matrix3d BlockTransform => Matrix3d.Displacement(Position - Point3d.Origin);

        /// <summary>The block's entities (constant attributes included, other definitions left out)
        /// through the transform, and the attribute references.</summary>
        public override Extents3d GeometricExtents
        {
            get
            {
                Matrix3d m = BlockTransform;
                List<Point3d> pts = new List<Point3d>();
                foreach (Entity e in ((BlockTableRecord)BlockTableRecord.Target).Entities)
                {
                    if (e is AttributeDefinition ad && !ad.Constant) continue;
                    Extents3d x = e.GeometricExtents;
                    pts.Add(x.MinPoint.TransformBy(m));
                    pts.Add(x.MaxPoint.TransformBy(m));
                }
                foreach (AttributeReference a in Children.OfType<AttributeReference>().Where(a => !a.IsErased && !a.Invisible && a.TextString != ""))
                {
                    pts.Add(a.GeometricExtents.MinPoint);
                    pts.Add(a.GeometricExtents.MaxPoint);
                }
                if (pts.Count == 0) pts.Add(Position);
                return Around(pts);
            }
        }
    }
}
