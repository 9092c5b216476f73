/*
 * Configures a caller-supplied attribute definition as right-aligned text, adds it to the block
 * definition and transaction, then copies it onto the given block reference; nothing is kept on
 * the instance.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace CreateTerm
{
    public class AttributeAddFront
    {
        public AttributeAddFront(AttributeDefinition comm, double Height, string Tag, string textString, string Layer, Point3d position, Boolean Invisible, BlockTableRecord btr, Transaction tr, BlockReference insert)
        {
            comm.Tag = Tag;
            comm.Layer = Layer;
            comm.HorizontalMode = TextHorizontalMode.TextRight;
            comm.AlignmentPoint = position;
            comm.TextString = textString;
            comm.Invisible = Invisible;
            comm.LockPositionInBlock = true;
            comm.Height = Height;
            btr.AppendEntity(comm);
            
            // Registering with the transaction lets it commit or abort the new object along with
            // the rest of the work.
            tr.AddNewlyCreatedDBObject(comm, true);

            AttributeReference attRef = new AttributeReference();
            attRef.SetAttributeFromBlock(comm, insert.BlockTransform);
            insert.AttributeCollection.AppendAttribute(attRef);
            tr.AddNewlyCreatedDBObject(attRef, true);
        }
    }
}
