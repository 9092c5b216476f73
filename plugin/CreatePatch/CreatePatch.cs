/*
 * Adds an AutoCAD command that draws a stack of patch-panel blocks from options picked in a
 * dialog. The command first makes sure five layers exist. It then reads the dialog values into
 * locals and static fields, reserves a free block name of the form name_N, fills that block with
 * connector geometry from OneConnector, and lets the user drag it into place. After a successful
 * drag, each further panel gets its own block definition, drawn by MultipleConnector four units
 * lower inside the block and inserted at the same point, and AttributeAdd helpers are handed seven
 * attribute tags for every reference. Finally findQuantity rewrites the QUANTITY attribute of
 * every reference whose PATCHNAME matches, and StartNumber and Direction must be set from the
 * dialog before the drawing helpers run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using PathFinder;
using CreateTerm;
using Exception = Autodesk.AutoCAD.Runtime.Exception;
using SystemDrawing = System.Drawing;
using System.Runtime.CompilerServices;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace CreatePatch
{
  /// <summary>
  /// Options live in static fields, so values from one run persist into the next until the dialog
  /// overwrites them; OneConnector and MultipleConnector read StartNumber and Direction from here
  /// rather than from parameters.
  /// </summary>
  public class CreatePatch
    {
        private static double MinY = 0;
        private static string PatchName;
        /// <summary>
        /// Written as the TYPE attribute text on every panel.
        /// </summary>
        private static string Type;
        /// <summary>
        /// Only "F" and "R" produce A/B labels in the drawing helpers; any other value draws no
        /// letters and, in the command, selects the rear TYPE attribute.
        /// </summary>
        private static string Direction = "F";
        /// <summary>
        /// Insertion point returned by the jig; every extra panel reference is placed here too, and
        /// each one's own geometry carries its downward offset.
        /// </summary>
        private static Point3d Position;
        /// <summary>
        /// Number shown on the first panel; the extra panel built in loop pass z shows z +
        /// StartNumber.
        /// </summary>
        private static int StartNumber;
        /// <summary>
        /// Written as the PATCHHEIGHT attribute text.
        /// </summary>
        private static int Units = 1;

        /// <summary>
        /// Steps run in a fixed order: create the layers, read the dialog, reserve and fill the
        /// first block, drag it, then add the extra panels and update QUANTITY, all after the
        /// dialog inside one document lock and one transaction.
        /// </summary>
        [CommandMethod("CreatePatch")]
        //Koristimo samo ovu metodu, a ostalu samo prilagodimo, dok je ovdje je sve okruglo i bez obzira koliko panela...
        public void CreatePatch_Single()
        {
            // Every entity and attribute below goes on one of these layers, so they are created
            // before anything is drawn.
            List<string> Layers = new List<string>();

            Layers.Add("PatchName");
            Layers.Add("PatchNumber");
            Layers.Add("PatchConn");
            Layers.Add("PatchBorder");
            Layers.Add("PatchDirection");

            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            //funkcija za dodavanje svakog potrebnog layer-a          

            for (int i = 0; i < Layers.Count(); i++)
            {
                // Each layer gets its own lock and transaction; when the layer already exists the
                // transaction ends without a commit, which changes nothing because the table was
                // only read.
                using (DocumentLock docloc = doc.LockDocument())
                {
                    //Layers
                    Transaction tr = db.TransactionManager.StartTransaction();
                    using(tr)
                    {
                        LayerTable layerTable = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                        if (!(layerTable.Has(Layers.ElementAt(i))))
                        {
                            LayerTableRecord layerTableRecord = new LayerTableRecord();
                            layerTableRecord.Name = Layers.ElementAt(i);                            
                            // The table is opened for read above and upgraded to write only when a
                            // layer is really missing.
                            layerTable.UpgradeOpen();
                            ObjectId layer01ID = layerTable.Add(layerTableRecord);
                            tr.AddNewlyCreatedDBObject(layerTableRecord, true);
                            tr.Commit();                            
                        }
                    }                    
                }
            }

            //Forma za izbor
            using (DocumentLock docloc = AcAp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                PatchForm PatchOptions = new PatchForm();
                // The dialog is modal and runs while the document lock is held.
                PatchOptions.ShowDialog();

                // Cancelling returns before any block name is reserved; layers created above are
                // already committed and remain.
                if (PatchOptions.DialogResult != DialogResult.OK)
                {
                    return;
                }

                double RackWidth = PatchOptions.getRackWidth();
                string NameOfPatch = PatchOptions.getPatchName();
                int Quantity = PatchOptions.getQuantity();
                StartNumber = PatchOptions.getStartNumber();
                Type = PatchOptions.getType();
                Direction = PatchOptions.getDirection();
                Units = PatchOptions.getUnits();
                // The search for a free block name always starts at suffix 1.
                var SecondName = NameOfPatch + "_" + 1;
                // Passed as the width argument to the drawing helpers; with 14 the left connector
                // square spans x = -8 to -5 and the right one x = 3 to 6.
                double BlockWidth = 14;

                string PatchDepth = PatchOptions.getDepthOfPanel();

                // This one transaction covers the first block, its reference, every extra panel
                // and the call to findQuantity, and it is committed once at the end.
                Transaction ReserveTrans = db.TransactionManager.StartTransaction(); //postoji transakcija neka bi se moglo provjeriti za reserverd ime         
                using (ReserveTrans)
                {
                    BlockTable blkTable = (BlockTable)ReserveTrans.GetObject(db.BlockTableId, OpenMode.ForRead);

                    string reservedName = "";
                    // Example: with NameOfPatch "PP" and PP_1 and PP_2 already defined, the name
                    // goes to PP_2 and then PP_3, where the loop stops; with no PP_1 the first
                    // pass keeps PP_1.
                    do
                    {
                        // Throws for a name that is not a valid symbol name, which ends the
                        // command before the first block is added.
                        SymbolUtilityServices.ValidateSymbolName(SecondName, false);
                        if (blkTable.Has(SecondName))
                        {
                            // The suffix is read from the last '_'-separated part, so a panel
                            // name that itself contains '_' is kept whole.
                            string[] NameSplit = SecondName.Split('_');
                            int IntSplit = Convert.ToInt32(NameSplit[NameSplit.Length - 1]);
                            IntSplit += 1;
                            SecondName = NameOfPatch + "_" + IntSplit;
                            reservedName = SecondName;
                        }
                        else
                        {
                            reservedName = SecondName;
                        }
                    }
                    while (blkTable.Has(SecondName));

                    BlockTableRecord FirstSymbol = new BlockTableRecord();
                    FirstSymbol.Name = reservedName;

                    // The block table was opened for read and is upgraded only now, once the free
                    // name is known.
                    blkTable.UpgradeOpen();
                    AcAp.UpdateScreen();
                    ObjectId id0 = blkTable.Add(FirstSymbol);
                    ReserveTrans.AddNewlyCreatedDBObject(FirstSymbol, true);

                    //Start of OneConnector                    
                    DBObjectCollection ents = new DBObjectCollection();
                    // OneConnector draws the first panel at y = 0 inside the block, using the
                    // static StartNumber for its numbers.
                    OneConnector(NameOfPatch, BlockWidth, ents);

                    foreach (Entity ent in ents)
                    {
                        FirstSymbol.AppendEntity(ent);
                        // This is set inside the loop and still takes effect, because OneConnector
                        // always adds at least eleven entities.
                        FirstSymbol.Explodable = true;
                        // Each entity is registered with the transaction right after it is
                        // appended, so it is committed along with the block.
                        ReserveTrans.AddNewlyCreatedDBObject(ent, true);
                    }
                    //end of OneConnector

                    MyBlockJig MBJ = new MyBlockJig();

                    Point3d position;
                    // The jig previews the block that has just been defined. Position is stored in
                    // a static field so that the extra panels use the same point.
                    PromptResult pr = MBJ.DragMe(FirstSymbol.ObjectId, out position);
                    Position = position;

                    // On a cancelled drag no panel is inserted and no QUANTITY is changed; the
                    // first block definition stays in the table.
                    if (pr.Status == PromptStatus.OK)
                    {
                        // Model space is opened for write only after a successful drag.
                        BlockTableRecord ModelSpace = (BlockTableRecord)ReserveTrans.GetObject(blkTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                        BlockReference BRef1 = new BlockReference(position, id0);
                        ModelSpace.AppendEntity(BRef1);
                        BRef1.BlockUnit = UnitsValue.Millimeters;
                        ReserveTrans.AddNewlyCreatedDBObject(BRef1, true);

                        AttributeDefinition attDefinition1 = new AttributeDefinition();
                        // The boolean argument is false only for PATCHNAME and TYPE and true for
                        // the other five tags; all first-panel attributes except TYPE use the
                        // point (-1, -1.8).
                        AttributeAdd attribute1 = new AttributeAdd(attDefinition1, 1.8, "PATCHNAME", NameOfPatch, "PatchName", new Point3d(-1, -1.8, 0), false,
                                                FirstSymbol, ReserveTrans, BRef1);
                        AttributeDefinition attDefinition2 = new AttributeDefinition();
                        AttributeAdd attribute2 = new AttributeAdd(attDefinition2, 1.8, "LOCATION", "", "PatchName", new Point3d(-1, -1.8, 0), true,
                                                FirstSymbol, ReserveTrans, BRef1);
                        AttributeDefinition attDefinition3 = new AttributeDefinition();
                        // QUANTITY starts as the dialog count and is overwritten by findQuantity
                        // later in the same run.
                        AttributeAdd attribute3 = new AttributeAdd(attDefinition3, 1.8, "QUANTITY", Quantity.ToString(), "PatchName", new Point3d(-1, -1.8, 0), true,
                                                FirstSymbol, ReserveTrans, BRef1);

                        // Any Direction other than "F" takes the rear branch, even though the
                        // drawing helpers label only "F" and "R".
                        if (Direction.Equals("F"))
                        {
                            AttributeDefinition attDefinition4 = new AttributeDefinition();
                            // With BlockWidth 14 the front TYPE text sits at x = -8.7, left of the
                            // left connector square.
                            AttributeAddFront attribute4 = new AttributeAddFront(attDefinition4, 1.5, "TYPE", Type, "PatchConn", new Point3d(-BlockWidth / 2 - 1.7, -4, 0), false,
                                                        FirstSymbol, ReserveTrans, BRef1);
                        }
                        else
                        {
                            AttributeDefinition attDefinition4 = new AttributeDefinition();
                            // With BlockWidth 14 the rear TYPE text sits at x = 6.4, just right of
                            // the right square's edge at 6.
                            AttributeAddRear attribute4 = new AttributeAddRear(attDefinition4, 1.5, "TYPE", Type, "PatchConn", new Point3d(BlockWidth / 2 + 0.2 - 0.8, -4, 0), false,
                                                        FirstSymbol, ReserveTrans, BRef1);
                        }
                        AttributeDefinition attDefinition5 = new AttributeDefinition();
                        AttributeAdd attribute5 = new AttributeAdd(attDefinition5, 1.8, "PATCHHEIGHT", Units.ToString(), "PatchName", new Point3d(-1, -1.8, 0), true,
                                                FirstSymbol, ReserveTrans, BRef1);
                        AttributeDefinition attDefinition6 = new AttributeDefinition();
                        AttributeAdd attribute6 = new AttributeAdd(attDefinition6, 1.8, "PATCHWIDTH", RackWidth.ToString(), "PatchName", new Point3d(-1, -1.8, 0), true,
                                                FirstSymbol, ReserveTrans, BRef1);
                        AttributeDefinition attDefinition7 = new AttributeDefinition();
                        AttributeAdd attribute7 = new AttributeAdd(attDefinition7, 1.8, "PATCHDEPTH", PatchDepth, "PatchName", new Point3d(-1, -1.8, 0), true,
                                                FirstSymbol, ReserveTrans, BRef1);
                    }
                    // Example: Quantity 3 runs z = 1 and 2, giving three panels in all; a Quantity
                    // of 1 or less adds none, and a cancelled drag skips the loop.
                    for (int z = 1; z < Quantity && pr.Status == PromptStatus.OK; z++)
                    {
                    
                        // Each extra panel restarts the name search at suffix 1, so it takes the
                        // lowest suffix still free, which skips every block already added in this
                        // transaction.
                        var thirdName = NameOfPatch + "_" + 1;
                        BlockTable blkTable1 = (BlockTable)ReserveTrans.GetObject(db.BlockTableId, OpenMode.ForRead);

                        string reservedName1 = "";
                        do
                        {
                            SymbolUtilityServices.ValidateSymbolName(SecondName, false);
                            if (blkTable1.Has(thirdName))
                            {
                                string[] NameSplit = thirdName.Split('_');
                                int IntSplit = Convert.ToInt32(NameSplit[NameSplit.Length - 1]);
                                IntSplit += 1;
                                thirdName = NameOfPatch + "_" + IntSplit;
                                reservedName1 = thirdName;
                            }
                            else
                            {
                                reservedName1 = thirdName;
                            }
                        }
                        while (blkTable1.Has(thirdName));

                        BlockTableRecord FirstSymbol1 = new BlockTableRecord();
                        FirstSymbol1.Name = reservedName1;

                        blkTable1.UpgradeOpen();
                        AcAp.UpdateScreen();
                        ObjectId id1 = blkTable1.Add(FirstSymbol1);
                        ReserveTrans.AddNewlyCreatedDBObject(FirstSymbol1, true);

                        // Start of MultipleConnector
                        DBObjectCollection ents1 = new DBObjectCollection();     
                        // The offset -z*4 stacks panels downward inside each block, and k = z +
                        // StartNumber - 1 makes the shown number k + 1. Example: StartNumber 1 and
                        // z = 2 give offset -8 and the label 3.
                        MultipleConnector(NameOfPatch, BlockWidth, ents1, -z * 4, z + StartNumber - 1);                        

                        foreach (Entity ent in ents1)
                        {
                            FirstSymbol1.AppendEntity(ent);
                            FirstSymbol1.Explodable = true;
                            ReserveTrans.AddNewlyCreatedDBObject(ent, true);
                        }

                            
                        //end of MultipleConnector
                        BlockTableRecord ModelSpace1 = (BlockTableRecord)ReserveTrans.GetObject(blkTable1[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                        // Every extra reference uses the stored Position, so all panels share one
                        // insertion point and are separated only by their block geometry.
                        BlockReference BRef1 = new BlockReference(Position, id1);
                        ModelSpace1.AppendEntity(BRef1);
                        BRef1.BlockUnit = UnitsValue.Millimeters;
                        ReserveTrans.AddNewlyCreatedDBObject(BRef1, true);

                        AttributeDefinition attDefinition1 = new AttributeDefinition();
                        // Attribute points get the same -z*4 shift as the panel geometry; here
                        // PATCHNAME uses x = -1 and y = -z*4 - 1.8, while the other tags use x = 0
                        // and y = -z*4 - 2.
                        AttributeAdd attribute1 = new AttributeAdd(attDefinition1, 1.8, "PATCHNAME", NameOfPatch, "PatchName", new Point3d(-1, -z * 4 - 1.8, 0), false,
                                                FirstSymbol1, ReserveTrans, BRef1);
                        AttributeDefinition attDefinition2 = new AttributeDefinition();
                        AttributeAdd attribute2 = new AttributeAdd(attDefinition2, 1.8, "LOCATION", "", "PatchName", new Point3d(0, -z * 4 - 2, 0), true,
                                                FirstSymbol1, ReserveTrans, BRef1);
                        AttributeDefinition attDefinition3 = new AttributeDefinition();
                        AttributeAdd attribute3 = new AttributeAdd(attDefinition3, 1.8, "QUANTITY", Quantity.ToString(), "PatchName", new Point3d(0, -z * 4 - 2, 0), true,
                                                FirstSymbol1, ReserveTrans, BRef1);

                        if (Direction.Equals("F"))
                        {
                            AttributeDefinition attDefinition4 = new AttributeDefinition();
                            // For extra panels the TYPE text is placed at y = -z*4 - 4, which is
                            // -8 when z = 1.
                            AttributeAddFront attribute4 = new AttributeAddFront(attDefinition4, 1.5, "TYPE", Type, "PatchConn", new Point3d(-BlockWidth / 2 - 1.7, -z * 4 - 4, 0), false,
                                                        FirstSymbol1, ReserveTrans, BRef1);
                        }
                        else
                        {
                            AttributeDefinition attDefinition4 = new AttributeDefinition();
                            AttributeAddRear attribute4 = new AttributeAddRear(attDefinition4, 1.5, "TYPE", Type, "PatchConn", new Point3d(BlockWidth / 2 + 0.2 - 0.8, -z * 4 - 4, 0), false,
                                                        FirstSymbol1, ReserveTrans, BRef1);
                        }
                        AttributeDefinition attDefinition5 = new AttributeDefinition();
                        AttributeAdd attribute5 = new AttributeAdd(attDefinition5, 1.8, "PATCHHEIGHT", Units.ToString(), "PatchName", new Point3d(0, -z * 4 - 2, 0), true,
                                                FirstSymbol1, ReserveTrans, BRef1);
                        AttributeDefinition attDefinition6 = new AttributeDefinition();
                        AttributeAdd attribute6 = new AttributeAdd(attDefinition6, 1.8, "PATCHWIDTH", RackWidth.ToString(), "PatchName", new Point3d(0, -z * 4 - 2, 0), true,
                                                FirstSymbol1, ReserveTrans, BRef1);
                        AttributeDefinition attDefinition7 = new AttributeDefinition();
                        AttributeAdd attribute7 = new AttributeAdd(attDefinition7, 1.8, "PATCHDEPTH", PatchDepth, "PatchName", new Point3d(0, -z * 4 - 2, 0), true,
                                                FirstSymbol1, ReserveTrans, BRef1);
                    }

                    // This runs only after a successful drag. findQuantity receives the last panel
                    // number, StartNumber + Quantity - 1, so StartNumber 5 and Quantity 3 set
                    // every matching QUANTITY to 7.
                    if (pr.Status == PromptStatus.OK)
                        findQuantity(NameOfPatch, StartNumber+Quantity-1);

                    // The commit runs whether or not the drag succeeded, after findQuantity has
                    // started and committed its own transaction while this one was open.
                    ReserveTrans.Commit();
                   
                }
            }
        }
        //OneConnector funkcija za jedan panel
        private DBObjectCollection OneConnector(string NameOfPatch, double RackWidth, DBObjectCollection ents)
        {
            //Linija iz min u max, mislim da ovo nije bas dobra a ni preporucena metoda, nadam se da ce se skuziti da se stvori obrisani objekt itd.
            Point3d[] pts5 = new Point3d[4]
            {
                    new Point3d(-RackWidth/2 - 1, 0-0.5, 0),
                    new Point3d(-RackWidth/2 + 3 - 1, 0-0.5, 0),
                    new Point3d(-RackWidth/2 + 3 - 1, 0-3.5, 0),
                    new Point3d(-RackWidth/2 - 1, 0-3.5, 0)
            };

            // Builds the first panel's entities at block y = 0 and adds them to the given
            // collection: two 3 by 3 connector squares, a line joining them at y = -2, the
            // StartNumber on each side, and A/B letters. The width argument is the block width.
            // Each square is drawn as four Line segments.
            for (int i = 0, i1 = pts5.GetUpperBound(0); i <= i1; i++)
            {
                // Wraps the last corner back to index 0 (3 -> 0), so each square is closed.
                int j1 = (i == i1) ? 0 : (i + 1);

                Line ln = new Line(pts5[i], pts5[j1]);
                ln.Layer = "PatchBorder";
                ln.LineWeight = LineWeight.LineWeight030;
                ents.Add(ln);
            }

            // The right square mirrors the left one; both span y = -0.5 to -3.5.
            Point3d[] pts6 = new Point3d[4]
{
                    new Point3d(RackWidth/2 - 3 - 1, 0-0.5, 0),
                    new Point3d(RackWidth/2 - 1, 0-0.5, 0),
                    new Point3d(RackWidth/2 - 1, 0-3.5, 0),
                    new Point3d(RackWidth/2 - 3 - 1, 0-3.5, 0)
};

            for (int i = 0, i1 = pts5.GetUpperBound(0); i <= i1; i++)
            {
                int j1 = (i == i1) ? 0 : (i + 1);

                Line ln2 = new Line(pts6[i], pts6[j1]);
                ln2.Layer = "PatchBorder";
                ln2.LineWeight = LineWeight.LineWeight030;
                ents.Add(ln2);
            }

            // Joins the inner edges of the two squares; with width 14 it runs from x = 3 to x =
            // -5.
            Line ln3 = new Line(new Point3d(RackWidth / 2 - 3 - 1, -2, 0), new Point3d(-RackWidth / 2 + 3 - 1, -2, 0));
            ln3.Layer = "PatchBorder";
            ln3.LineWeight = LineWeight.LineWeight030;
            ents.Add(ln3);

            // Shifts both numbers 0.5 left once StartNumber is 10 or more; for example, with width
            // 14 the left number moves from x = -7 to -7.5.
            double RpC = 0;
            if (StartNumber < 10) RpC = 0;
            else RpC = -0.5;

            MText m1 = new MText();

            m1.Location = new Point3d(-RackWidth / 2 + 1 - 1+ RpC, -1, 0);
            m1.TextHeight = 1.5;
            m1.Layer = "PatchNumber";
            m1.Contents = StartNumber.ToString();

            ents.Add(m1);

            MText m2 = new MText();

            // With width 14 the right number sits at x = 4.2 before the shift.
            m2.Location = new Point3d(RackWidth / 2 - 1.8 - 1 + RpC, -1, 0);
            m2.TextHeight = 1.5;
            m2.Layer = "PatchNumber";
            m2.Contents = StartNumber.ToString();

            ents.Add(m2);

            // "F" puts A on the left and B on the right, "R" swaps them, and any other value adds
            // no letters.
            if (Direction.Equals("F"))
            {
                MText st1 = new MText();

                st1.Location = new Point3d(-RackWidth / 2 + 3.5 - 1, -2.2, 0);
                st1.TextHeight = 1;
                st1.Layer = "PatchDirection";
                st1.Contents = "A";

                ents.Add(st1);

                MText st2 = new MText();

                st2.Location = new Point3d(RackWidth / 2 - 4 - 1, -2.2, 0);
                st2.TextHeight = 1;
                st2.Layer = "PatchDirection";
                st2.Contents = "B";

                ents.Add(st2);
            }
            else if (Direction.Equals("R"))
            {
                MText st1 = new MText();

                st1.Location = new Point3d(-RackWidth / 2 + 3.5 - 1, -2.2, 0);
                st1.TextHeight = 1;
                st1.Layer = "PatchDirection";
                st1.Contents = "B";

                ents.Add(st1);

                MText st2 = new MText();

                st2.Location = new Point3d(RackWidth / 2 - 4 - 1, -2.2, 0);
                st2.TextHeight = 1;
                st2.Layer = "PatchDirection";
                st2.Contents = "A";

                ents.Add(st2);
            }

            // Returns the collection it was given, now filled.
            return ents;
        }
        //multipleConnector funkcija za stvaranje svakog drugaciji panel
        private DBObjectCollection MultipleConnector(string NameOfPatch, double RackWidth, DBObjectCollection ents, double position, int k)
        {
            //Linija iz min u max, mislim da ovo nije bas dobra a ni preporucena metoda, nadam se da ce se skuziti da se stvori obrisani objekt itd.
            Point3d[] pts7 = new Point3d[4]
            {
                    new Point3d(-RackWidth/2 - 1, position-0.5, 0),
                    new Point3d(-RackWidth/2 + 3 - 1, position-0.5, 0),
                    new Point3d(-RackWidth/2 + 3 - 1, position-3.5, 0),
                    new Point3d(-RackWidth/2 - 1, position-3.5, 0)
            };

            // Draws the same panel as OneConnector, but every y coordinate is shifted by position,
            // and the shown number is k + 1 instead of StartNumber. For position -4 the squares
            // span y = -4.5 to -7.5.
            for (int i = 0, i1 = pts7.GetUpperBound(0); i <= i1; i++)
            {
                int j1 = (i == i1) ? 0 : (i + 1);

                Line ln4 = new Line(pts7[i], pts7[j1]);
                ln4.Layer = "PatchBorder";
                ln4.LineWeight = LineWeight.LineWeight030;
                ents.Add(ln4);
            }

            Point3d[] pts8 = new Point3d[4]
{
                    new Point3d(RackWidth/2 - 3 - 1, position-0.5, 0),
                    new Point3d(RackWidth/2 - 1, position-0.5, 0),
                    new Point3d(RackWidth/2 - 1, position-3.5, 0),
                    new Point3d(RackWidth/2 - 3 - 1, position-3.5, 0)
};
            for (int i = 0, i1 = pts7.GetUpperBound(0); i <= i1; i++)
            {
                int j1 = (i == i1) ? 0 : (i + 1);

                Line ln5 = new Line(pts8[i], pts8[j1]);
                ln5.Layer = "PatchBorder";
                ln5.LineWeight = LineWeight.LineWeight030;
                ents.Add(ln5);
            }

            // The joining line lies at position - 2, so y = -6 for the first extra panel.
            Line ln6 = new Line(new Point3d(RackWidth / 2 - 3 - 1, position - 2, 0), new Point3d(-RackWidth / 2 + 3 - 1, position - 2, 0));
            ln6.Layer = "PatchBorder";
            ln6.LineWeight = LineWeight.LineWeight030;
            ents.Add(ln6);

            // k < 9 means the label k + 1 has one digit; from k = 9 (label 10), with width 14, the
            // left number moves from x = -7 to -7.5.
            if (k < 9)
            {
                MText m1 = new MText();

                m1.Location = new Point3d(-RackWidth / 2 + 1 - 1, position - 1, 0);
                m1.TextHeight = 1.5;
                m1.Layer = "PatchNumber";
                m1.Contents = (k + 1).ToString();

                ents.Add(m1);
            }
            else
            {
                MText m1 = new MText();

                m1.Location = new Point3d(-RackWidth / 2 + 0.5 - 1, position - 1, 0);
                m1.TextHeight = 1.5;
                m1.Layer = "PatchNumber";
                m1.Contents = (k + 1).ToString();

                ents.Add(m1);
            }
            // For two-digit labels the right number likewise moves from x = 4.1 to 3.6.
            if (k < 9)
            {
                MText m2 = new MText();

                m2.Location = new Point3d(RackWidth / 2 - 1.9 - 1, position - 1, 0);
                m2.TextHeight = 1.5;
                m2.Layer = "PatchNumber";
                m2.Contents = (k + 1).ToString();

                ents.Add(m2);
            }
            else
            {
                MText m2 = new MText();

                m2.Location = new Point3d(RackWidth / 2 - 2.4 - 1, position - 1, 0);
                m2.TextHeight = 1.5;
                m2.Layer = "PatchNumber";
                m2.Contents = (k + 1).ToString();

                ents.Add(m2);
            }

            // Same A/B rule as OneConnector, placed at y = position - 2.2.
            if (Direction.Equals("F"))
            {
                MText st1 = new MText();

                st1.Location = new Point3d(-RackWidth / 2 + 3.5 - 1, position - 2.2, 0);
                st1.TextHeight = 1;
                st1.Layer = "PatchDirection";
                st1.Contents = "A";

                ents.Add(st1);

                MText st2 = new MText();

                st2.Location = new Point3d(RackWidth / 2 - 4 - 1, position - 2.2, 0);
                st2.TextHeight = 1;
                st2.Layer = "PatchDirection";
                st2.Contents = "B";

                ents.Add(st2);
            }
            else if (Direction.Equals("R"))
            {
                MText st1 = new MText();

                st1.Location = new Point3d(-RackWidth / 2 + 3.5 - 1, position - 2.2, 0);
                st1.TextHeight = 1;
                st1.Layer = "PatchDirection";
                st1.Contents = "B";

                ents.Add(st1);

                MText st2 = new MText();

                st2.Location = new Point3d(RackWidth / 2 - 4 - 1, position - 2.2, 0);
                st2.TextHeight = 1;
                st2.Layer = "PatchDirection";
                st2.Contents = "A";

                ents.Add(st2);
            }
            return ents;
        }
        //Quantity funkcija za pronalaz kolicine potrebnih portova
        private void findQuantity(string BlockName, double Quantity)
        {
            // Scans every block table record, model space and block definitions alike, for block
            // references whose PATCHNAME attribute text equals BlockName, and passes each match to
            // setLocation. References from earlier runs with the same name also match, so their
            // QUANTITY is overwritten too. A whole-number double such as 7 is passed as the text
            // "7".
            BlockReference blockforsuggestion = null;
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database acDb = doc.Database;

            var curDoc = HostApplicationServices.Current;

            // This is started while the command's transaction is still open, so it sees the
            // references appended there.
            using (Transaction tran = acDb.TransactionManager.StartTransaction())
            {
                // open the block table
                BlockTable bt = tran.GetObject(acDb.BlockTableId, OpenMode.ForRead) as BlockTable;

                // cycle through the block table and its block table records
                foreach (ObjectId btrId in bt)
                {
                    // open the block table record
                    BlockTableRecord btr = tran.GetObject(btrId, OpenMode.ForRead) as BlockTableRecord;

                    // cycle through each object id the block table
                    foreach (ObjectId entId in btr)
                    {
                        // Every entity in every record is opened for read; only block references
                        // are examined further.
                        DBObject obj = tran.GetObject(entId, OpenMode.ForRead);

                        // check if the obj is a block reference object
                        if (obj is BlockReference)
                        {
                            // The catch uses the AutoCAD runtime Exception from the alias at the
                            // top, so only that type is swallowed; a failure skips the rest of
                            // that reference's attributes, and the scan goes on.
                            try
                            {
                                BlockReference blockRef = (BlockReference)obj;
                                // get the id of the block reference
                                ObjectId blockId = blockRef.ObjectId;
                                // check for attributes
                                AttributeCollection attCol = blockRef.AttributeCollection;
                                foreach (ObjectId attId in attCol)
                                {
                                    // open each attribute
                                    AttributeReference attRef = (AttributeReference)tran.GetObject(attId, OpenMode.ForRead);
                                    // check if the attribute tag is "PATCHNAME"
                                    if (attRef.Tag.Equals("PATCHNAME"))
                                    {

                                        // The comparison is exact and case-sensitive, so "pp" does
                                        // not match "PP".
                                        if (attRef.TextString.Equals(BlockName))
                                        {
                                            blockforsuggestion = blockRef;

                                            // Called once for each matching PATCHNAME attribute,
                                            // with this transaction, so the write happens inside
                                            // it.
                                            setLocation(blockforsuggestion, tran, Quantity.ToString());
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                // Commits the QUANTITY changes made through setLocation.
                tran.Commit();
            }
        }
        //SetLocation funkcija za dajanje kolicine u prvi panel
        private void setLocation(BlockReference BRforLocation, Transaction trans, string Unit)
        {
            // check for attributes
            AttributeCollection attCol = BRforLocation.AttributeCollection;
            // Opens every attribute of the reference for write and sets the text of each one
            // tagged QUANTITY to Unit; other tags are opened but left unchanged, and a reference
            // without a QUANTITY tag stays as it was.
            foreach (ObjectId attId in attCol)
            {
                // open each attribute
                AttributeReference attRef = (AttributeReference)trans.GetObject(attId, OpenMode.ForWrite);
                // check if the attribute tag is "QUANTITY"
                if (attRef.Tag.Equals("QUANTITY"))
                {                    
                    attRef.TextString = Unit;
                    
                }
            }

        }
    }
}
