/*
 * Configures a caller-supplied attribute definition, adds it to the block definition and
 * transaction, then copies it onto the given block reference; the constructor does everything and
 * stores nothing.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace CreateTerm
{
    public class AttributeAddRear
    {
        public AttributeAddRear(AttributeDefinition comm, double Height, string Tag, string textString, string Layer, Point3d position, Boolean Invisible, BlockTableRecord btr, Transaction tr, BlockReference insert)
        {
            comm.Tag = Tag;
            comm.Layer = Layer;
            // Position anchors left-aligned text; no horizontal mode is set here, so the
            // definition keeps whatever mode it already has.
            comm.Position = position;
            comm.TextString = textString;
            comm.Invisible = Invisible;
            comm.LockPositionInBlock = true;
            comm.Height = Height;
            btr.AppendEntity(comm);
            tr.AddNewlyCreatedDBObject(comm, true);

            AttributeReference attRef = new AttributeReference();
            attRef.SetAttributeFromBlock(comm, insert.BlockTransform);
            insert.AttributeCollection.AppendAttribute(attRef);
            tr.AddNewlyCreatedDBObject(attRef, true);
        }
    }
}
