/*
 * Builds a rack side elevation as a new block definition, lets the user drag a reference of it
 * into place, and inserts it there. Everything runs under a document lock in a single transaction.
 * First a free block name is found. The outline and the front view's unit marks and numbers then
 * fill the definition, and MyBlockJig returns the point. The reference and its attributes are
 * added only when the drag ends with OK, but the definition is committed either way.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using PathFinder;
using System;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace DrawRack
{
    /// <summary>
    /// Draws a rack side elevation as a new block definition and lets the user drag it into model
    /// space. The outline is as wide as the rack is deep. The name, view, size and depth
    /// attributes are then attached.
    /// </summary>
    class RackSide
    {
        public RackSide(double NumberOfUnits, String NameOfRack, double UnitSize, double RackWidth, double DepthOfRack, bool inches, String tempInches)
        {
            using (AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                // For example, 10 units of 44.45 give a height of 444.5.
                double RackHeight = NumberOfUnits * UnitSize;

                String blockName = NameOfRack + "_1";

                Document acDoc = AcadApp.DocumentManager.MdiActiveDocument;

                Database acCurDb = acDoc.Database;

                Transaction acTrans = acCurDb.TransactionManager.StartTransaction();

                using (acTrans)
                {
                    BlockTable blockTbl = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;

                    // Steps N past names already in the drawing, as the front and rear views do.
                    SymbolUtilityServices.ValidateSymbolName(blockName, false);
                    // If Rack_1 and Rack_2 exist, Rack_1 becomes Rack_2, then Rack_3, and the loop
                    // stops. Only the text after the last underscore is counted, so underscores
                    // inside the rack name stay.
                    while (blockTbl.Has(blockName))
                    {
                        int separator = blockName.LastIndexOf('_');
                        blockName = blockName.Substring(0, separator) + "_" + (Convert.ToInt32(blockName.Substring(separator + 1)) + 1);
                    }

                    BlockTableRecord blockTblRec = new BlockTableRecord();

                    blockTblRec.Name = blockName;

                    // The table was opened for read, so it is upgraded before Add.
                    blockTbl.UpgradeOpen();

                    ObjectId blkRecId = blockTbl.Add(blockTblRec);

                    acTrans.AddNewlyCreatedDBObject(blockTblRec, true);

                    DBObjectCollection ents = new DBObjectCollection();

                    SideRack(RackHeight, RackWidth, ents);

                    // The unit ticks and numbers are those of the front view.
                    RackFront.Lines_Square_Ins(ents, NumberOfUnits, RackWidth, UnitSize);

                    RackFront.Numbers(ents, NumberOfUnits, RackWidth, UnitSize);

                    foreach (Entity ent in ents)
                    {
                        blockTblRec.AppendEntity(ent);
                        blockTblRec.Explodable = true;
                        // Each entity is appended to the definition before the transaction is told
                        // of it.
                        acTrans.AddNewlyCreatedDBObject(ent, true);
                    }

                    MyBlockJig jig = new MyBlockJig();

                    Point3d result;

                    // On cancel nothing is inserted, yet the commit below still keeps the new
                    // block definition in the drawing.
                    PromptResult pr = jig.DragMe(blockTblRec.ObjectId, out result);

                    if (pr.Status == PromptStatus.OK)
                    {
                        // Model space is opened for write only once a point has been given.
                        BlockTableRecord acBlkTblRec = acTrans.GetObject(blockTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        BlockReference acBlkRef = new BlockReference(result, blkRecId);

                        acBlkTblRec.AppendEntity(acBlkRef);

                        acBlkRef.BlockUnit = UnitsValue.Millimeters;

                        acTrans.AddNewlyCreatedDBObject(acBlkRef, true);

                        // Attributes come after the reference exists, since each call is given
                        // both the definition and the reference.
                        new AttributeAdd(new AttributeDefinition(), 3.5, "RACKNAME", NameOfRack, "RackName", new Point3d(0.0, 3.0, 0), false, blockTblRec, acTrans, acBlkRef);
                        new AttributeAdd(new AttributeDefinition(), 2.0, "RACKVIEW", "SIDE", "RackProperties", new Point3d(0.0, -RackHeight - 2, 0), true, blockTblRec, acTrans, acBlkRef);
                        new AttributeAdd(new AttributeDefinition(), 2.0, "SIZE", NumberOfUnits.ToString(), "RackProperties", new Point3d(0.0, -RackHeight - 2, 0), true, blockTblRec, acTrans, acBlkRef);
                        // DEPTH takes tempInches as given, with a double quote added when inches
                        // is set: 24 becomes 24".
                        new AttributeAdd(new AttributeDefinition(), 2.0, "DEPTH", inches ? tempInches + "\"" : tempInches, "RackProperties", new Point3d(0.0, -RackHeight - 2, 0), true, blockTblRec, acTrans, acBlkRef);
                    }

                    acTrans.Commit();
                }
            }
        }

        /// <summary>
        /// The outline is centred on x = 0 with its top edge at y = 0, as in the front view, but
        /// its width is the depth of the rack.
        /// </summary>
        private DBObjectCollection SideRack(double RackHeight, double RackWidth, DBObjectCollection ents)
        {
            // Corners go bottom-left, bottom-right, top-right, top-left; with RackWidth 600 and
            // RackHeight 444.5 they span (-300,-444.5) to (300,0).
            Point3d[] pt = new Point3d[4]
            {
                new Point3d(-1*RackWidth/2,-1*RackHeight,0),
                new Point3d(RackWidth/2,-1*RackHeight,0),
                new Point3d(RackWidth/2,0,0),
                new Point3d(-1*RackWidth/2,0,0)
            };

            for (int i = 0; i < pt.Length; i++)
            {
                // (i + 1) % 4 makes the last line run from corner 3 back to corner 0, closing the
                // outline.
                ents.Add(new Line(pt[i], pt[(i + 1) % pt.Length]) { LineWeight = LineWeight.LineWeight030, Layer = "RackBorder" });
            }

            MText g = new MText();
            // The caption starts 5 left of centre and 1 below the bottom edge.
            g.Location = new Point3d(-5, -RackHeight - 1, 0);
            g.TextHeight = 1.8;
            g.Layer = "RackProperties";
            g.Contents = "SIDE VIEW";
            ents.Add(g);

            return ents;
        }
    }
}
