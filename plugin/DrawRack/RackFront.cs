/*
 * Builds a front view of a rack as a new block definition and lets the user place it in the
 * drawing. The constructor does all the work inside one document lock and one transaction. It
 * picks an unused block name, then fills one collection with the outline and caption from
 * FrontRack, a tick per unit boundary from Lines_Square_Ins and a constant number per unit from
 * Numbers, and appends them all to the new block. It then drags a preview with MyBlockJig, and
 * only when the drag ends with OK is a reference inserted into model space with its name, view,
 * size and depth attributes. The transaction is committed either way, so a cancelled drag still
 * leaves the block definition in the drawing.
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
    class RackFront
    {
        /// <summary>
        /// Geometry is drawn with the rack's top edge at y = 0 and its centre at x = 0, so the
        /// point picked during the drag becomes the top centre of the outline.
        /// </summary>
        public RackFront(double NumberOfUnits, String NameOfRack, double UnitSize, double RackWidth, double DepthOfRack, bool inches, String tempInches)
        {
            // The active document stays locked until this outer block ends, after the transaction
            // has been committed and disposed.
            using (AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                //This is total height of rack
                double RackHeight = NumberOfUnits * UnitSize;

                // Every candidate name ends in an underscore and a number, so the search below can
                // parse whatever follows the last '_' even when NameOfRack itself contains
                // underscores.
                String blockName = NameOfRack + "_1";

                Document acDoc = AcadApp.DocumentManager.MdiActiveDocument;

                Database acCurDb = acDoc.Database;

                Editor edt = acDoc.Editor;

                // Nothing reaches the drawing until Commit at the end; disposing the transaction
                // without committing would roll back the block, its entities and the reference
                // together.
                Transaction acTrans = acCurDb.TransactionManager.StartTransaction();

                using (acTrans)
                {
                    BlockTable blockTbl = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;

                    String newBlockName = "";

                    // Raises the numeric suffix until the table has no record of that name: if
                    // Rack_1 and Rack_2 exist, the loop passes Rack_2 and stops at Rack_3. Every
                    // branch leaves newBlockName equal to blockName.
                    do
                    {
                        // A candidate the drawing cannot accept as a symbol name raises an
                        // exception here, before the lookup.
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

                    // The table was opened for read, so it must be upgraded to write before the
                    // new record can be added.
                    blockTbl.UpgradeOpen();

                    AcadApp.UpdateScreen();

                    // The returned id is the definition the placed reference points to; the next
                    // call hands the new record to the transaction.
                    ObjectId blkRecId = blockTbl.Add(blockTblRec);

                    acTrans.AddNewlyCreatedDBObject(blockTblRec, true);

                    // Each helper appends to this same collection and returns it, so their return
                    // values are not needed. Items arrive as outline, caption, ticks, then unit
                    // numbers.
                    DBObjectCollection ents = new DBObjectCollection();

                    //List of All New Entities Meant to Be Joined Into A Block
                    FrontRack(NameOfRack, RackHeight, RackWidth, ents);

                    Lines_Square_Ins(ents, NumberOfUnits, RackWidth, UnitSize);

                    Numbers(ents, NumberOfUnits, RackWidth, UnitSize);

                    // Lines, MText and attribute definitions are all entities, so the cast in the
                    // loop holds for everything collected.
                    foreach (Entity ent in ents)
                    {
                        //This loop adds each entity to the block, displays in can then drag the block around
                        blockTblRec.AppendEntity(ent);
                        blockTblRec.Explodable = true;
                        acTrans.AddNewlyCreatedDBObject(ent, true);
                    }

                    MyBlockJig jig = new MyBlockJig();

                    Point3d result;

                    // The jig previews the block definition under the cursor; result holds the
                    // picked point when the status is OK.
                    Autodesk.AutoCAD.EditorInput.PromptResult pr = jig.DragMe(blockTblRec.ObjectId, out result);

                    // On cancel or any other status nothing is placed, but the definition built
                    // above is still committed below.
                    if (pr.Status == PromptStatus.OK)
                    {
                        // Model space is opened for write through the same block table so the
                        // reference can be appended to it.
                        BlockTableRecord acBlkTblRec = acTrans.GetObject(blockTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                        BlockReference acBlkRef = new BlockReference(result, blkRecId);

                        acBlkTblRec.AppendEntity(acBlkRef);

                        acBlkRef.BlockUnit = UnitsValue.Millimeters;

                        acTrans.AddNewlyCreatedDBObject(acBlkRef, true);

                        AttributeDefinition attDef0 = new AttributeDefinition();
                        // The rack name uses height 3.5 on layer RackName, 3 above the top edge.
                        // The view, size and depth values below all use height 2, layer
                        // RackProperties and the same point 2 below the bottom edge.
                        AttributeAdd generateRackName = new AttributeAdd(attDef0, 3.5, "RACKNAME", NameOfRack, "RackName", new Point3d(0.0, 3.0, 0), false, blockTblRec, acTrans, acBlkRef);

                        AttributeDefinition attDef1 = new AttributeDefinition();
                        AttributeAdd generateRackView = new AttributeAdd(attDef1, 2.0, "RACKVIEW", "FRONT", "RackProperties", new Point3d(0.0, -RackHeight - 2, 0), true, blockTblRec, acTrans, acBlkRef);

                        AttributeDefinition attDef2 = new AttributeDefinition();
                        // The unit count goes in as text, so 42 units gives 42.
                        AttributeAdd generateRackInfoSize = new AttributeAdd(attDef2, 2.0, "SIZE", NumberOfUnits.ToString(), "RackProperties", new Point3d(0.0, -RackHeight - 2, 0), true, blockTblRec, acTrans, acBlkRef);

                        // attDef3 is shared by whichever branch runs; the branches differ only in
                        // the depth text.
                        AttributeDefinition attDef3 = new AttributeDefinition();

                        // When inches is true a double-quote mark is appended, so a depth text of
                        // 24 is written as 24"; otherwise tempInches is written unchanged.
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
        /// Outlines the rack as four separate lines on layer RackBorder with a 0.30 weight, plus a
        /// FRONT VIEW caption on layer RackProperties.
        /// </summary>
        private DBObjectCollection FrontRack(String NameOfRack, double RackHeight, double RackWidth, DBObjectCollection ents)
        {
            // With width 19 and height 184.8 the corners are (-9.5,-184.8), (9.5,-184.8), (9.5,0)
            // and (-9.5,0), running counter-clockwise from the bottom left.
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
                // The last index wraps to 0, so the fourth line joins the top-left corner back to
                // the first and the outline closes.
                int i1 = i == MaxBound ? 0 : i + 1;

                Autodesk.AutoCAD.DatabaseServices.Line ln = new Autodesk.AutoCAD.DatabaseServices.Line(pt[i], pt[i1])
                {
                    LineWeight = LineWeight.LineWeight030,
                    Layer = "RackBorder"
                };

                ents.Add(ln);
            }

            MText g = new MText();

            // The caption starts 5 left of centre and 1 below the bottom edge of the outline.
            g.Location = new Point3d(-5, -RackHeight - 1, 0);

            g.TextHeight = 1.8;

            g.Layer = "RackProperties";
            g.Contents = "FRONT VIEW";

            ents.Add(g);

            return ents;
        }

        /// <summary>
        /// Uses no instance state, so it is static; ticks go on layer RackLines rather than the
        /// heavier RackBorder.
        /// </summary>
        internal static DBObjectCollection Lines_Square_Ins(DBObjectCollection ents, double NumberOfUnits, double RackWidth, double UnitSize)
        {
            // Draws NumberOfUnits + 1 ticks, UnitSize apart from y = 0 downward, each reaching 2
            // units left of the outline. 42 units of 4.4 give 43 ticks, the lowest at y = -184.8. A
            // fractional unit count is truncated.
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
        /// Labels count down from the top: with 42 units, i = 0 writes 42 in the top slot and i =
        /// 41 writes 1 in the bottom slot. A fractional count keeps its fraction in the text, so
        /// 42.5 labels 42.5 down to 1.5 in 42 slots.
        /// </summary>
        internal static DBObjectCollection Numbers(DBObjectCollection ents, double NumberOfUnits, double RackWidth, double UnitSize)
        {
            for (int i = 0; i < (int)NumberOfUnits; i++)
            {
                AttributeDefinition att = new AttributeDefinition();

                // Every label shares the tag Units and the layer RackUnits.
                att.Tag = "Units";
                att.Layer = "RackUnits";

                att.TextString = (NumberOfUnits - i).ToString();
                att.Height = 2;

                // Each label's baseline sits 1 below the middle of its slot, so the 2-high text is
                // centred in it: 3.2 below the upper tick of a 4.4 slot. It is right-aligned to the
                // tick's outer end.
                Point3d point = new Point3d(-1 * RackWidth / 2 - 2, -i * UnitSize - UnitSize / 2 - 1, 0);

                // For any alignment other than left, the text is placed by AlignmentPoint, which
                // is why Position is not set.
                att.HorizontalMode = TextHorizontalMode.TextRight;

                att.AlignmentPoint = point;

                // Constant fixes each value in the block definition, so every reference shows the
                // same numbers and inserting it asks for no values.
                att.Constant = true;

                att.Verifiable = true;

                ents.Add(att);
            }

            return ents;
        }
    }
}
