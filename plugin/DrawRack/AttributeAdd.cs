using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;

namespace DrawRack
{
    public class AttributeAdd
    {//добавление, создание атрибутов на чертеже 
        /// <summary>
        /// The constructor does all the work: it fills in the definition, appends it to btr and
        /// attaches a matching reference to insert. tr must be open for write, and insert must
        /// already be in the database.
        /// </summary>
        public AttributeAdd(AttributeDefinition comm, double Height, string Tag, string textString, string Layer, Point3d position, bool Invisible, BlockTableRecord btr, Transaction tr, BlockReference insert)
        {
            comm.Tag = Tag;
            comm.Layer = Layer;
            comm.HorizontalMode = TextHorizontalMode.TextCenter;
            comm.AlignmentPoint = position;// позиция атрибута  
            comm.TextString = textString;
            comm.Invisible = Invisible;
            comm.LockPositionInBlock = true;
            comm.Height = Height;
            btr.AppendEntity(comm);//добавляем на блог с чертежом 
            tr.AddNewlyCreatedDBObject(comm, true);
            AttributeReference attRef = new AttributeReference();//новая ссылка на атрибут
            // The reference copies the definition through the rack's BlockTransform, so the label
            // follows where the rack sits and turns.
            attRef.SetAttributeFromBlock(comm, insert.BlockTransform);//добавление атрибута уже к стойке, с учетом расположения стойки 
            insert.AttributeCollection.AppendAttribute(attRef);//добавление атрибута с учетом ранее добавленных атрибутов
            // Without registering the reference with the transaction, it is not committed with the
            // rack.
            tr.AddNewlyCreatedDBObject(attRef, true);
        }
    }
}
