// Stand-in for AutoCAD's entities (Autodesk.AutoCAD.DatabaseServices), not AutoCAD itself:
// plain geometry in memory, with extents computed from it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    using ErrorStatus = Autodesk.AutoCAD.Runtime.ErrorStatus;
    using AcException = Autodesk.AutoCAD.Runtime.Exception;

    public enum LineWeight
    {
        ByLayer = -1, ByBlock = -2, ByLineWeightDefault = -3, LineWeight000 = 0, LineWeight005 = 5, LineWeight009 = 9,
        LineWeight013 = 13, LineWeight015 = 15, LineWeight018 = 18, LineWeight020 = 20, LineWeight025 = 25, LineWeight030 = 30,
        LineWeight035 = 35, LineWeight040 = 40, LineWeight050 = 50, LineWeight053 = 53, LineWeight060 = 60, LineWeight070 = 70,
        LineWeight080 = 80, LineWeight090 = 90, LineWeight100 = 100, LineWeight106 = 106, LineWeight120 = 120, LineWeight140 = 140,
        LineWeight158 = 158, LineWeight200 = 200, LineWeight211 = 211
    }
    public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }
    public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }
    public enum AttachmentPoint { TopLeft = 1, TopCenter = 2, TopRight = 3, MiddleLeft = 4, MiddleCenter = 5, MiddleRight = 6, BottomLeft = 7, BottomCenter = 8, BottomRight = 9 }

    public abstract class Entity : DBObject
    {
        public string Layer { get; set; }
        public ObjectId LayerId => Database == null ? ObjectId.Null : ((LayerTable)Database.LayerTableId.Target)[Layer];
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        public int ColorIndex { get => Color.ColorIndex; set => Color = Color.FromColorIndex(ColorMethod.ByAci, (short)value); }
        public LineWeight LineWeight { get; set; } = LineWeight.ByLayer;
        public string Linetype { get; set; } = "ByLayer";
        public bool Visible { get; set; } = true;
        public ObjectId BlockId => OwnerId;
        public abstract Extents3d GeometricExtents { get; }
        public abstract void TransformBy(Matrix3d transform);
        public virtual Entity GetTransformedCopy(Matrix3d transform)
        {
            Entity copy = (Entity)Clone();
            copy.TransformBy(transform);
            return copy;
        }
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
        public Vector3d Delta => EndPoint - StartPoint;
        public override Extents3d GeometricExtents => Around(new[] { StartPoint, EndPoint });
        public override void TransformBy(Matrix3d m) { StartPoint = StartPoint.TransformBy(m); EndPoint = EndPoint.TransformBy(m); }
    }

    /// <summary>A lightweight polyline: 2D vertices at one elevation.</summary>
    public class Polyline : Curve
    {
        List<Point2d> vertices = new List<Point2d>();
        List<double> bulges = new List<double>();
        public Polyline() { }
        public Polyline(int vertices) { }
        public int NumberOfVertices => vertices.Count;
        public bool Closed { get; set; }
        public double Elevation { get; set; }
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            vertices.Insert(index, pt);
            bulges.Insert(index, bulge);
        }
        public void RemoveVertexAt(int index) { vertices.RemoveAt(index); bulges.RemoveAt(index); }
        public Point2d GetPoint2dAt(int index) => vertices[index];
        public Point3d GetPoint3dAt(int index) => new Point3d(vertices[index].X, vertices[index].Y, Elevation);
        public void SetPointAt(int index, Point2d pt) => vertices[index] = pt;
        public double GetBulgeAt(int index) => bulges[index];
        public void SetBulgeAt(int index, double bulge) => bulges[index] = bulge;
        public override Point3d StartPoint { get => GetPoint3dAt(0); set => vertices[0] = new Point2d(value.X, value.Y); }
        public override Point3d EndPoint { get => GetPoint3dAt(vertices.Count - 1); set => vertices[vertices.Count - 1] = new Point2d(value.X, value.Y); }
        public double Length
        {
            get
            {
                double len = 0;
                for (int i = 1; i < vertices.Count; i++) len += GetPoint3dAt(i - 1).DistanceTo(GetPoint3dAt(i));
                return len;
            }
        }
        public override Extents3d GeometricExtents => Around(Enumerable.Range(0, vertices.Count).Select(GetPoint3dAt));
        public override void TransformBy(Matrix3d m)
        {
            for (int i = 0; i < vertices.Count; i++)
            {
                Point3d p = GetPoint3dAt(i).TransformBy(m);
                vertices[i] = new Point2d(p.X, p.Y);
            }
        }
        public override object Clone()
        {
            Polyline copy = (Polyline)base.Clone();
            copy.vertices = new List<Point2d>(vertices);
            copy.bulges = new List<double>(bulges);
            return copy;
        }
    }

    /// <summary>Multiline text; the stand-in measures each character as 0.6 of the text height wide.</summary>
    public class MText : Entity
    {
        public Point3d Location { get; set; }
        string contents = "";
        public string Contents { get => contents; set => contents = value ?? ""; }
        public string Text => Contents.Replace("\\P", "\n");
        public double TextHeight { get; set; } = 2.5;
        public double Width { get; set; }
        public double Rotation { get; set; }
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
        public double ActualWidth => Math.Max(Width, Text.Split('\n').Max(l => l.Length) * TextHeight * 0.6);
        public double ActualHeight => Text.Split('\n').Length * TextHeight * 1.667 - TextHeight * 0.667;
        public override Extents3d GeometricExtents
        {
            get
            {
                int a = (int)Attachment - 1;
                double left = Location.X - ActualWidth * (a % 3) / 2.0;
                double top = Location.Y + ActualHeight * (a / 3) / 2.0;
                return Around(new[] { new Point3d(left, top - ActualHeight, Location.Z), new Point3d(left + ActualWidth, top, Location.Z) });
            }
        }
        public override void TransformBy(Matrix3d m) { Location = Location.TransformBy(m); TextHeight *= m.Scale; Rotation += m.Angle; }
    }

    /// <summary>Single-line text. Left-and-base text sits at Position; other modes at AlignmentPoint.</summary>
    public class DBText : Entity
    {
        public Point3d Position { get; set; }
        public Point3d AlignmentPoint { get; set; }
        string text = "";
        /// <summary>A null text is kept as an empty one.</summary>
        public string TextString { get => text; set => text = value ?? ""; }
        public double Height { get; set; } = 2.5;
        public double Rotation { get; set; }
        public double WidthFactor { get; set; } = 1;
        public ObjectId TextStyleId { get; set; }
        public TextHorizontalMode HorizontalMode { get; set; }
        public TextVerticalMode VerticalMode { get; set; }
        public bool IsDefaultAlignment => HorizontalMode == TextHorizontalMode.TextLeft && VerticalMode == TextVerticalMode.TextBase;
        public void AdjustAlignment(Database db) { }
        public override Extents3d GeometricExtents
        {
            get
            {
                double w = TextString.Length * Height * 0.6 * WidthFactor;
                Point3d anchor = IsDefaultAlignment ? Position : AlignmentPoint;
                double left = anchor.X - (HorizontalMode == TextHorizontalMode.TextRight ? w : HorizontalMode == TextHorizontalMode.TextLeft ? 0 : w / 2);
                double bottom = anchor.Y - (VerticalMode == TextVerticalMode.TextTop ? Height : VerticalMode == TextVerticalMode.TextVerticalMid ? Height / 2 : 0);
                return Around(new[] { new Point3d(left, bottom, anchor.Z), new Point3d(left + w, bottom + Height, anchor.Z) });
            }
        }
        public override void TransformBy(Matrix3d m)
        {
            Position = Position.TransformBy(m);
            AlignmentPoint = AlignmentPoint.TransformBy(m);
            Height *= m.Scale;
            Rotation += m.Angle;
        }
    }

    public class AttributeDefinition : DBText
    {
        public string Tag { get; set; } = "";
        public string Prompt { get; set; } = "";
        public bool Constant { get; set; }
        public bool Invisible { get; set; }
        public bool Verifiable { get; set; }
        public bool Preset { get; set; }
        public bool LockPositionInBlock { get; set; }
    }

    public class AttributeReference : DBText
    {
        public string Tag { get; set; } = "";
        public bool Invisible { get; set; }
        public bool LockPositionInBlock { get; set; }

        /// <summary>Takes the definition's tag, text and look, placed through the block's transform.</summary>
        public void SetAttributeFromBlock(AttributeDefinition definition, Matrix3d blockTransform)
        {
            Tag = definition.Tag;
            TextString = definition.TextString;
            Layer = definition.Layer;
            Color = definition.Color;
            Invisible = definition.Invisible;
            LockPositionInBlock = definition.LockPositionInBlock;
            HorizontalMode = definition.HorizontalMode;
            VerticalMode = definition.VerticalMode;
            Position = definition.Position.TransformBy(blockTransform);
            AlignmentPoint = definition.AlignmentPoint.TransformBy(blockTransform);
            Height = definition.Height * blockTransform.Scale;
            Rotation = definition.Rotation + blockTransform.Angle;
            WidthFactor = definition.WidthFactor;
        }
    }

    public class AttributeCollection : IEnumerable<ObjectId>
    {
        readonly BlockReference owner;
        internal AttributeCollection(BlockReference owner) { this.owner = owner; }
        IEnumerable<AttributeReference> Live => owner.Children.OfType<AttributeReference>().Where(a => !a.IsErased);
        public int Count => Live.Count();
        public ObjectId this[int index] => Live.ElementAt(index).ObjectId;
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
        public double Rotation { get; set; }
        public double ScaleFactor { get; set; } = 1;
        public UnitsValue BlockUnit { get; set; }
        public AttributeCollection AttributeCollection { get; private set; }
        public string Name => ((BlockTableRecord)BlockTableRecord.Target).Name;
        public ObjectId DynamicBlockTableRecord => BlockTableRecord;
        public bool IsDynamicBlock => false;

        /// <summary>From block coordinates (about the block's origin) to the drawing.</summary>
        public Matrix3d BlockTransform
        {
            get
            {
                BlockTableRecord btr = BlockTableRecord.Target as BlockTableRecord;
                Point3d origin = btr == null ? Point3d.Origin : btr.Origin;
                return Matrix3d.Displacement(Position - Point3d.Origin)
                    * Matrix3d.Rotation(Rotation, Vector3d.ZAxis, Point3d.Origin)
                    * Matrix3d.Scaling(ScaleFactor, Point3d.Origin)
                    * Matrix3d.Displacement(Point3d.Origin - origin);
            }
        }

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
                    Extents3d x = e.GetTransformedCopy(m).GeometricExtents;
                    pts.Add(x.MinPoint);
                    pts.Add(x.MaxPoint);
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

        public override void TransformBy(Matrix3d m)
        {
            Position = Position.TransformBy(m);
            Rotation += m.Angle;
            ScaleFactor *= m.Scale;
            foreach (AttributeReference a in Children.OfType<AttributeReference>()) a.TransformBy(m);
        }

        public override object Clone()
        {
            BlockReference copy = (BlockReference)base.Clone();
            copy.AttributeCollection = new AttributeCollection(copy);
            return copy;
        }
    }
}
