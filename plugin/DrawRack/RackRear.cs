/*
 * Builds a rear view of a rack as a new block definition and lets the user place it. Inside one
 * document lock and one transaction the constructor finds an unused block name, gathers the
 * outline and REAR VIEW caption from RearRack, the unit ticks from Lines_Square_Ins and the unit
 * numbers from Numbers into one collection, and appends them to the new block. MyBlockJig then
 * drags a preview. Only an OK result inserts a reference into model space with name, view, size
 * and depth attributes. The transaction is committed whatever the drag result, so the definition
 * remains even after a cancel.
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
    class RackRear
    {
        /// <summary>
        /// The outline hangs from y = 0 and is centred on x = 0, so the picked point becomes the
        /// top centre of the rack.
        /// </summary>
        public RackRear(double NumberOfUnits, String NameOfRack, double UnitSize, double RackWidth, double DepthOfRack, bool inches, String tempInches)
        {
            // The lock is held until the outer block ends, after the transaction has committed.
            using (AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                //This is total height of rack
                double RackHeight = NumberOfUnits * UnitSize;

                // Names always end in an underscore and an integer, so the suffix parse below
                // reads the right part even if NameOfRack has underscores of its own.
                String blockName = NameOfRack + "_1";

                Document acDoc = AcadApp.DocumentManager.MdiActiveDocument;

                Database acCurDb = acDoc.Database;

                Editor edt = acDoc.Editor;

                // All the changes below are held in this transaction; without Commit, disposing it
                // rolls them all back.
                Transaction acTrans = acCurDb.TransactionManager.StartTransaction();

                using (acTrans)
                {
                    BlockTable blockTbl = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;

                    String newBlockName = "";

                    // Steps the suffix up until the name is free: with Rack_1 taken and Rack_2
                    // free, one pass gives Rack_2. newBlockName always ends equal to blockName.
                    do
                    {
                        // An unusable symbol name raises an exception here, before the table is
                        // checked.
                        SymbolUtilityServices.ValidateSymbolName(blockName, false);

                        if (blockTbl.Has(blockName))
                        {
                            int separator = blockName.LastIndexOf('_');
                            int holding2 = Convert.ToInt32(blockName.Substring(separator + 1));
                            holding2++;
                            blockName = blockName.Substring(0, separator) + "_" + holding2;
                            newBlockName = blockName;
                        }
                        else
                        {
                            newBlockName = blockName;
                        }
                    } while (blockTbl.Has(blockName));

                    BlockTableRecord blockTblRec = new BlockTableRecord();

                    blockTblRec.Name = newBlockName;

                    // Adding a record needs write access to the table, which was opened for read.
                    blockTbl.UpgradeOpen();

                    AcadApp.UpdateScreen();

                    // This id is what the placed reference is built from; the new record is then
                    // registered with the transaction.
                    ObjectId blkRecId = blockTbl.Add(blockTblRec);

                    acTrans.AddNewlyCreatedDBObject(blockTblRec, true);

                    // The helpers append to this collection in place; their return values go
                    // unused.
                    DBObjectCollection ents = new DBObjectCollection();

                    //List of All New Entities Meant to Be Joined Into A Block
                    RearRack(NameOfRack, RackHeight, RackWidth, ents);

                    Lines_Square_Ins(ents, NumberOfUnits, RackWidth, UnitSize);

                    Numbers(ents, NumberOfUnits, RackWidth, UnitSize);

                    // All collected items are entities, so each can be appended to the block
                    // definition and then to the transaction.
                    foreach (Entity ent in ents)
                    {
                        //This loop adds each entity to the block, displays in can then drag the block around
                        blockTblRec.AppendEntity(ent);
                        blockTblRec.Explodable = true;
                        acTrans.AddNewlyCreatedDBObject(ent, true);
                    }

                    MyBlockJig jig = new MyBlockJig();

                    Point3d result;

                    // result is the picked insertion point and is only meaningful when the status
                    // is OK.
                    Autodesk.AutoCAD.EditorInput.PromptResult pr = jig.DragMe(blockTblRec.ObjectId, out result);

                    // Any status other than OK skips placement, yet the block definition is still
                    // committed below.
                    if (pr.Status == PromptStatus.OK)
                    {
                        BlockTableRecord acBlkTblRec = acTrans.GetObject(blockTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        BlockReference acBlkRef = new BlockReference(result, blkRecId);

                        acBlkTblRec.AppendEntity(acBlkRef);

                        // The reference is set to millimetres as its block unit.
                        acBlkRef.BlockUnit = UnitsValue.Millimeters;

                        acTrans.AddNewlyCreatedDBObject(acBlkRef, true);

                        AttributeDefinition attDef0 = new AttributeDefinition();
                        // The name sits 3 above the top edge at height 3.5 on RackName; the view,
                        // size and depth attributes all use height 2 on RackProperties, 2 below
                        // the bottom edge.
                        AttributeAdd generateRackName = new AttributeAdd(attDef0, 3.5, "RACKNAME", NameOfRack, "RackName", new Point3d(0.0, 3.0, 0), false, blockTblRec, acTrans, acBlkRef);

                        AttributeDefinition attDef1 = new AttributeDefinition();
                        // The view attribute here reads REAR.
                        AttributeAdd generateRackView = new AttributeAdd(attDef1, 2.0, "RACKVIEW", "REAR", "RackProperties", new Point3d(0.0, -RackHeight - 2, 0), true, blockTblRec, acTrans, acBlkRef);

                        AttributeDefinition attDef2 = new AttributeDefinition();
                        AttributeAdd generateRackInfoSize = new AttributeAdd(attDef2, 2.0, "SIZE", NumberOfUnits.ToString(), "RackProperties", new Point3d(0.0, -RackHeight - 2, 0), true, blockTblRec, acTrans, acBlkRef);

                        AttributeDefinition attDef3 = new AttributeDefinition();

                        // In inches mode a double-quote mark follows the depth, so 24 is shown as
                        // 24"; otherwise tempInches is used as given.
                        if (inches)
                        {
                            AttributeAdd generateRackInfoDepth = new AttributeAdd(attDef3, 2.0, "DEPTH", tempInches + "\"", "RackProperties", new Point3d(0.0, -RackHeight - 2, 0), true, blockTblRec, acTrans, acBlkRef);
                        }
                        else
                        {
                            AttributeAdd generateRackInfoDepth = new AttributeAdd(attDef3, 2.0, "DEPTH", tempInches, "RackProperties", new Point3d(0.0, -RackHeight - 2, 0), true, blockTblRec, acTrans, acBlkRef);
                        }
                    }

                    acTrans.Commit();
                }
            }
        }

        /// <summary>
        /// Draws four lines of weight 0.30 on layer RackBorder that close into the rack outline,
        /// then adds a REAR VIEW caption 1 below the bottom edge.
        /// </summary>
        private DBObjectCollection RearRack(String NameOfRack, double RackHeight, double RackWidth, DBObjectCollection ents)
        {
            Point3d[] pt = new Point3d[4]
            {
                new Point3d(-1*RackWidth/2,-1*RackHeight,0),
                new Point3d(RackWidth/2,-1*RackHeight,0),
                new Point3d(RackWidth/2,0,0),
                new Point3d(-1*RackWidth/2,0,0)
            };

            int MaxBound = pt.GetUpperBound(0);

            for (int i = 0; i <= MaxBound; i++)
            {
                // Index 3 wraps to 0 so the last line closes the rectangle.
                int i1 = i == MaxBound ? 0 : i + 1;

                Autodesk.AutoCAD.DatabaseServices.Line ln = new Autodesk.AutoCAD.DatabaseServices.Line(pt[i], pt[i1])
                {
                    LineWeight = LineWeight.LineWeight030,
                    Layer = "RackBorder"
                };

                ents.Add(ln);
            }

            MText g = new MText();

            g.Location = new Point3d(-5, -RackHeight - 1, 0);

            g.TextHeight = 1.8;

            g.Layer = "RackProperties";
            g.Contents = "REAR VIEW";

            ents.Add(g);

            return ents;
        }

        /// <summary>
        /// Ticks go on layer RackLines, apart from the 0.30-weight outline on RackBorder.
        /// </summary>
        private DBObjectCollection Lines_Square_Ins(DBObjectCollection ents, double NumberOfUnits, double RackWidth, double UnitSize)
        {
            // Produces NumberOfUnits + 1 ticks spaced UnitSize downward from y = 0, each 2 units
            // long, left of the outline. 42 units of 4.4 give 43 ticks ending at y = -184.8.
            // Fractional counts are truncated.
            for (int i = (int)NumberOfUnits; i >= 0; i--)
            {
                Point3d[] pt = new Point3d[2]
                {
                    new Point3d(-1*RackWidth/2,-i*UnitSize,0),
                    new Point3d(-1*RackWidth/2-2,-i*UnitSize,0)
                };

                Autodesk.AutoCAD.DatabaseServices.Line ln = new Autodesk.AutoCAD.DatabaseServices.Line(pt[0], pt[1]) { Layer = "RackLines" };

                ents.Add(ln);
            }

            return ents;
        }

        /// <summary>
        /// The top slot gets the highest number: 42 units label 42 at i = 0 down to 1 at i = 41. A
        /// count of 42.5 gives 42 labels reading 42.5 down to 1.5.
        /// </summary>
        private DBObjectCollection Numbers(DBObjectCollection ents, double NumberOfUnits, double RackWidth, double UnitSize)
        {
            for (int i = 0; i < (int)NumberOfUnits; i++)
            {
                AttributeDefinition att = new AttributeDefinition();

                att.Tag = "Units";
                att.Layer = "RackUnits";

                // The label text comes from the double count, so a fraction in it is kept.
                att.TextString = (NumberOfUnits - i).ToString();
                att.Height = 2;

                // Each label's baseline is placed 1 below the middle of its slot, centring the
                // 2-high text: 3.2 below the upper tick of a 4.4 slot. It is right-aligned to the
                // tick's outer end.
                Point3d point = new Point3d(-1 * RackWidth / 2 - 2, -i * UnitSize - UnitSize / 2 - 1, 0);

                // Right-aligned text is positioned by AlignmentPoint, so Position is left unset.
                att.HorizontalMode = TextHorizontalMode.TextRight;

                att.AlignmentPoint = point;

                // Constant values live in the block definition, so every reference shows the same
                // numbers without prompting for them.
                att.Constant = true;

                att.Verifiable = true;

                ents.Add(att);
            }

            return ents;
        }
    }
}
