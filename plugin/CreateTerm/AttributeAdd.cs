/*
 * Sets up a caller-supplied attribute definition as centred text, adds it to the block definition,
 * then copies it onto the given block reference; the constructor does all the work and keeps no
 * state.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace CreateTerm
{
    public class AttributeAdd
    {
        public AttributeAdd(AttributeDefinition comm, double Height, string Tag, string textString, string Layer,
            Point3d position, Boolean Invisible, BlockTableRecord btr, Transaction tr, BlockReference insert)
        {
            comm.Tag = Tag;
            comm.HorizontalMode = TextHorizontalMode.TextCenter;
            // Centred text is placed by AlignmentPoint, not Position.
            comm.AlignmentPoint = position;
            comm.TextString = textString;
            comm.Invisible = Invisible;
            comm.LockPositionInBlock = true;
            comm.Height = Height;
            comm.Layer = Layer;
            btr.AppendEntity(comm);
            tr.AddNewlyCreatedDBObject(comm, true);

            AttributeReference attRef = new AttributeReference();
            // BlockTransform carries the definition's block-space point to the insert's placement.
            attRef.SetAttributeFromBlock(comm, insert.BlockTransform);
            insert.AttributeCollection.AppendAttribute(attRef);
            tr.AddNewlyCreatedDBObject(attRef, true);
        }
    }
}
