/*
 * Adds an AutoCAD command that draws terminal rows as blocks with attributes. It first makes sure
 * five layers exist, then reads a patch name, direction, connector types and sizes from a modal
 * form. It builds one block definition for each selected connector type, each drawn as a numbered
 * row of two boxes joined by a line. The first row is placed with a jig, and the later rows are
 * inserted at that same point, their geometry already moved 4 units down per row inside each
 * definition. Before inserting, the command reads the FULL DESCRIPTION of existing references with
 * the same TERMNAME, prepends it to the new type list, and writes the result back to all of them.
 * The form values go into static fields that the drawing helpers read, so the form must be read
 * before OneConnector or MultipleConnector runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using PathFinder;
using Autodesk.AutoCAD.Colors;


//Builds terminal blocks as blocks with attributes in AutoCAD
namespace CreateTerm
{
    /// <summary>
    /// The static fields are shared by every instance of the class and keep their values between
    /// runs of the command. OneConnector and MultipleConnector take Direction and StartNumber from
    /// here rather than as parameters.
    /// </summary>
    public class CreateTerm
    { 
        /// <summary>
        /// Used both as the prefix of each new block name and as the TERMNAME value that ties
        /// together the rows of one patch and any later run with the same name.
        /// </summary>
        private static string PatchName;
        /// <summary>
        /// "F" puts A on the left and B on the right. "R" swaps them, and any other value draws no
        /// letters. In CreatePanel, every value other than "F" picks the rear TYPE attribute.
        /// </summary>
        private static string Direction = "F";
        private static int Quantity;
        /// <summary>
        /// Holds one entry per row, in order. Entry 0 becomes the first row and entry i becomes the
        /// row drawn 4*i units lower.
        /// </summary>
        private List<string> Types = new List<string>();
        /// <summary>
        /// Written as text into the TERMHEIGHT attribute of every row.
        /// </summary>
        private static int Units = 1;
        /// <summary>
        /// The number shown on the first row. Row i shows StartNumber + i, so with StartNumber 5
        /// the third row (i = 2) reads 7.
        /// </summary>
        private static int StartNumber = 1;
        private static String Type;
        /// <summary>
        /// The point picked for the first row. Every later row is inserted here too, so the rows
        /// line up through their built-in vertical offsets.
        /// </summary>
        private static Point3d Position;

        [CommandMethod("CreateTerm")]
        public void CreatePanel()
        {
            List<string> layersForPanel = new List<string> { "TermName", "TermNumber", "TermConn", "TermBorder", "TermDirection" };
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // Each layer is checked and created under its own document lock and transaction.
            // Commit is called only when a layer was added. When the layer already exists, the
            // transaction only read the table and is disposed without a commit.
            for (int i = 0; i < layersForPanel.Count(); i++)
            {
                using (doc.LockDocument())
                {

                    Transaction tr =
                        db.TransactionManager.StartTransaction();
                    using (tr)
                    {
                        //Layer for panel
                        // Open the Layer table for read
                        LayerTable ltAC = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                        
                        // The name check keeps Add from being called with a name the layer table
                        // already holds.
                        if (!ltAC.Has(layersForPanel.ElementAt(i)))
                        {
                            // Create our new layer table record...
                            LayerTableRecord ltr = new LayerTableRecord();
                            // ... and set its properties
                            ltr.Name = layersForPanel.ElementAt(i);

                            // Add the new layer to the layer table
                            ltAC.UpgradeOpen();
                            ObjectId ltrId = ltAC.Add(ltr);
                            tr.AddNewlyCreatedDBObject(ltr, true);
                           
                            tr.Commit();
                        } 
                    }
                }
            }
            // The lock covers the dialog and everything up to the final commit, because the block
            // table, model space and attributes are all written inside this block.
            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                CreateTermForm form = new CreateTermForm();

                form.ShowDialog();

                // On cancel the command ends here. Only the layers created above remain in the
                // drawing.
                if (form.DialogResult != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                // RackWidth is only stored in the TERMWIDTH attribute. The row geometry is drawn
                // with the fixed BlockWidth below.
                double RackWidth = form.getRackWidth();
                PatchName = form.getPatchName();
                Direction = form.getDirection();
                Types = form.getListOfSelectedConns();
                Units = form.getUnits();
                StartNumber = form.getStartNumber();
                // The name search starts at suffix 1 and counts upward until it reaches a name the
                // block table does not yet hold.
                string NameOfBlock = (PatchName + "_1");
                // Passed to the drawing helpers as their RackWidth argument. With 14 each row
                // spans x -8 to 6.
                double BlockWidth = 14;
                String DepthOfPanel = form.getDepthOfPanel();

                Transaction trans =
                    db.TransactionManager.StartTransaction();
                using (trans)
                {
                    // Get the block table from the drawing       
                    BlockTable bt = (BlockTable)trans.GetObject(db.BlockTableId,
                                                                   OpenMode.ForRead, false);
                    String BlockName2 = "";
                    // Example: if "P_1" and "P_2" exist, "P_1" is found and becomes "P_2", that is
                    // found and becomes "P_3", and the loop stops because "P_3" is free.
                    do
                    {
                        // Passing false disallows the vertical bar. A PatchName that is not a
                        // valid symbol name makes this call throw before any record is added.
                        SymbolUtilityServices.ValidateSymbolName(NameOfBlock, false);
                        if (bt.Has(NameOfBlock) == true)
                        {
                            String[] split = NameOfBlock.Split(new Char[] { '_' });
                            // The number is the piece after the last '_', so a PatchName that
                            // itself contains '_' is kept whole.
                            int number = Convert.ToInt32(split[split.Length - 1]);
                            number++;
                            NameOfBlock = PatchName + "_" + number;
                            // BlockName2 keeps the latest candidate so it holds the free name once
                            // the loop exits.
                            BlockName2 = NameOfBlock;
                        }
                        else
                        {
                            BlockName2 = NameOfBlock;
                        }
                    } while (bt.Has(NameOfBlock) == true);
                    
                    // Add the new block to the block table
                    BlockTableRecord btrAdd = new BlockTableRecord();
                    btrAdd.Name = BlockName2;
                    // The table was opened for read, so it must be upgraded before Add can write
                    // to it.
                    bt.UpgradeOpen();
                    Application.UpdateScreen();
                    ObjectId btrAddId = bt.Add(btrAdd);
                    // The new record has to be registered with the transaction so that it is
                    // committed or discarded along with it.
                    trans.AddNewlyCreatedDBObject(btrAdd, true);

                    
                    DBObjectCollection ents = new DBObjectCollection();
                    // Draws row 0 at the origin of the definition, numbered with StartNumber.
                    OneConnector(PatchName, BlockWidth, ents);
                    foreach (Entity e in ents)
                    {
                        // Each entity is appended to the definition before it is registered with
                        // the transaction. Setting Explodable on every pass only repeats the same
                        // value.
                        btrAdd.AppendEntity(e);
                        btrAdd.Explodable = true;
                        trans.AddNewlyCreatedDBObject(e, true);
                    }

                    var jig = new MyBlockJig();
                    Point3d BasePoint;

                    // The user places the first block. BasePoint is kept in the static Position so
                    // that the later rows are inserted at the same point; a cancel adds no rows.
                    PromptResult jigRes = jig.DragMe(btrAdd.ObjectId, out BasePoint);
                    Position = BasePoint;
                    string value1 = "";
                    //look up TermName to get unit description
                    string convertDescription1 = findTermDescription(PatchName, value1);
                    string fullDescription = "";
                    
                    //combine all description with 
                    for (int i = 0; i < Types.Count(); i++)
                    {
                        // Each type is followed by a comma, so ["RJ45","LC"] gives "RJ45,LC,".
                        fullDescription = fullDescription + Types.ElementAt(i) + ",";
                    }
                    if (!convertDescription1.Equals(""))
                    {
                        //if it found a previous unit description, append it to the front of the full description
                        fullDescription = convertDescription1 +  fullDescription;
                    }
                    
                    // The references, their attributes and the description update are made only
                    // if the jig was accepted. The first block definition itself stays in the
                    // table even after a cancel.
                    if(jigRes.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                    { 
                        //Block Added
                        BlockTableRecord _modelSpace =
                            (BlockTableRecord)trans.GetObject(bt[BlockTableRecord.ModelSpace],
                                                              OpenMode.ForWrite);
                        // Row 0 is inserted at the point returned by the jig. The later rows use
                        // the same point through Position.
                        BlockReference br = new BlockReference(BasePoint, btrAddId);

                        _modelSpace.AppendEntity(br);
                        // Marks the reference as using millimetres.
                        br.BlockUnit = UnitsValue.Millimeters;
                        trans.AddNewlyCreatedDBObject(br, true);


                        //FIRST attribute - TERM NAME
                        AttributeDefinition attDefinition = new AttributeDefinition();
                        // Each attribute gets a fresh AttributeDefinition. The arguments are
                        // definition, text height, tag, value, layer, position, a flag, the owning
                        // record, the transaction and the reference.
                        AttributeAdd newATT = new AttributeAdd(attDefinition, 1.8, "TERMNAME", PatchName, "TermName", new Point3d(-1, -1.8, 0), false, btrAdd, trans, br);
                        //SECOND attribute - LOCATION
                        AttributeDefinition attDefinition2 = new AttributeDefinition();
                        AttributeAdd newATT2 = new AttributeAdd(attDefinition2, 1.8, "LOCATION", "", "TermName", new Point3d(-1, -1.8, 0), true, btrAdd, trans, br);
                        //THIRD attribute - TYPE

                        if (Direction.Equals("F"))
                        {
                            AttributeDefinition attDefinition3 = new AttributeDefinition();
                            // Types must hold at least one entry here, because ElementAt(0) throws
                            // on an empty list.
                            AttributeAddFront newATT3 = new AttributeAddFront(attDefinition3, 1.5, "TYPE", Types.ElementAt(0), "TermConn", new Point3d((-BlockWidth / 2) - 1.7, -4, 0), false, btrAdd, trans, br);
                        }
                        else
                        {
                            AttributeDefinition attDefinition3 = new AttributeDefinition();
                            AttributeAddRear newATT3 = new AttributeAddRear(attDefinition3, 1.5, "TYPE", Types.ElementAt(0), "TermConn", new Point3d((BlockWidth / 2) + 0.2 - 0.8, -4, 0), false, btrAdd, trans, br);
                        }
                        //FIFTH attribute - TERM HEIGHT
                        AttributeDefinition attDefinition5 = new AttributeDefinition();
                        AttributeAdd newATT5 = new AttributeAdd(attDefinition5, 1.8, "TERMHEIGHT", Units.ToString(), "TermName", new Point3d(-1, -1.8, 0), true, btrAdd, trans, br);
                        //SIXTH attribute - TERM WIDTH
                        AttributeDefinition attDefinition6 = new AttributeDefinition();
                        AttributeAdd newATT6 = new AttributeAdd(attDefinition6, 1.8, "TERMWIDTH", RackWidth.ToString(), "TermName", new Point3d(-1, -1.8, 0), true, btrAdd, trans, br);
                        //SEVEN attribute - Full Description
                        AttributeDefinition attDefinition7 = new AttributeDefinition();
                        // Stores the combined description built above, so all rows of this run
                        // carry the same text.
                        AttributeAdd newATT7 = new AttributeAdd(attDefinition7, 1.8, "FULL DESCRIPTION", fullDescription, "TermName", new Point3d(-1, -1.8, 0), true, btrAdd, trans, br);
                        //EIGHT attribute - Term Depth
                        AttributeDefinition attDefinition8 = new AttributeDefinition();
                        AttributeAdd newATT8 = new AttributeAdd(attDefinition8, 1.8, "TERMDEPTH", DepthOfPanel, "TermName", new Point3d(-1, -1.8, 0), true, btrAdd, trans, br);

                    }

                    // Row 0 was handled above, so the loop starts at 1. The status test means a
                    // cancelled jig adds no further rows.
                    for (int i = 1; i < Types.Count() && jigRes.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK; i++)
                    {
                        // The search restarts at suffix 1 for every row. Records added earlier in
                        // this transaction count as taken, so rows get consecutive free suffixes,
                        // for example P_1, P_2, P_3.
                        string NameOfBlock2 = (PatchName + "_1");
                        
                        // Get the block table from the drawing       
                        BlockTable bt2 = (BlockTable)trans.GetObject(db.BlockTableId,
                                                                       OpenMode.ForRead, false);
                        String BlockName3 = "";
                        do
                        {
                            // This checks NameOfBlock, the name chosen for row 0, and not the
                            // candidate NameOfBlock2.
                            SymbolUtilityServices.ValidateSymbolName(NameOfBlock, false);
                            if (bt2.Has(NameOfBlock2) == true)
                            {
                                String[] split = NameOfBlock2.Split(new Char[] { '_' });
                                int number = Convert.ToInt32(split[split.Length - 1]);
                                number++;
                                NameOfBlock2 = PatchName + "_" + number;
                                BlockName3 = NameOfBlock2;
                            }
                            else
                            {
                                BlockName3 = NameOfBlock2;
                            }
                        } while (bt2.Has(NameOfBlock2) == true);
                        

                        // Add the next block to the block table
                        BlockTableRecord btrAdd2 = new BlockTableRecord();
                        btrAdd2.Name = BlockName3;
                        // Upgrading is needed for each added record, because bt2 is fetched again
                        // for read on every pass.
                        bt2.UpgradeOpen();
                        Application.UpdateScreen();
                        ObjectId btrAddId2 = bt2.Add(btrAdd2);
                        trans.AddNewlyCreatedDBObject(btrAdd2, true);

                        
                        DBObjectCollection ents2 = new DBObjectCollection();
                        // For i = 2 and StartNumber 1, the row is drawn 8 units down and k = 2, so
                        // it shows 3.
                        MultipleConnector(PatchName, BlockWidth, ents2, -4*(i), ((i) + StartNumber - 1));
                        foreach (Entity e in ents2)
                        {
                            btrAdd2.AppendEntity(e);
                            btrAdd2.Explodable = true;
                            trans.AddNewlyCreatedDBObject(e, true);
                        }
                        BlockTableRecord _modelSpace =
                            (BlockTableRecord)trans.GetObject(bt2[BlockTableRecord.ModelSpace],
                                                                OpenMode.ForWrite);
                        // Position holds the same point as BasePoint. The visible gap between rows
                        // comes from the shifted geometry inside each definition.
                        BlockReference br2 = new BlockReference(Position, btrAddId2);
            
                        _modelSpace.AppendEntity(br2);
                        br2.BlockUnit = UnitsValue.Millimeters;
                        trans.AddNewlyCreatedDBObject(br2, true);

                        //FIRST attribute - TERM NAME
                        AttributeDefinition attDefinition = new AttributeDefinition();
                        // Attribute positions are lowered by 4*i to match the row geometry of this
                        // definition.
                        AttributeAdd newATT = new AttributeAdd(attDefinition, 1.8, "TERMNAME", PatchName, "TermName", new Point3d(-1, (-4 * (i)) - 1.8, 0), false, btrAdd2, trans, br2);
                            //SECOND attribute - LOCATION
                        AttributeDefinition attDefinition2 = new AttributeDefinition();
                        AttributeAdd newATT2 = new AttributeAdd(attDefinition2, 1.8, "LOCATION", "", "TermName", new Point3d(0, (-4 * (i)) - 2, 0), true, btrAdd2, trans, br2);
                            //THIRD attribute - TYPE

                        if (Direction.Equals("F"))
                        {
                            AttributeDefinition attDefinition3 = new AttributeDefinition();
                            // TYPE sits 4 units below the top of the row, with the same x rules as
                            // row 0.
                            AttributeAddFront newATT3 = new AttributeAddFront(attDefinition3, 1.5, "TYPE", Types.ElementAt(i), "TermConn", new Point3d((-BlockWidth / 2) - 1.7, (-4 * (i)) - 4, 0), false, btrAdd2, trans, br2);
                        }
                        else
                        {
                            AttributeDefinition attDefinition3 = new AttributeDefinition();
                            AttributeAddRear newATT3 = new AttributeAddRear(attDefinition3, 1.5, "TYPE", Types.ElementAt(i), "TermConn", new Point3d((BlockWidth / 2) + 0.2 - 0.8, (-4 * (i)) - 4, 0), false, btrAdd2, trans, br2);
                        }
                            
                            //FIFTH attribute - TERM HEIGHT
                        AttributeDefinition attDefinition5 = new AttributeDefinition();
                        AttributeAdd newATT5 = new AttributeAdd(attDefinition5, 1.8, "TERMHEIGHT", Units.ToString(), "TermName", new Point3d(0, (-4 * (i)) - 2, 0), true, btrAdd2, trans, br2);
                            //SIXTH attribute - TERM WIDTH
                        AttributeDefinition attDefinition6 = new AttributeDefinition();
                        AttributeAdd newATT6 = new AttributeAdd(attDefinition6, 1.8, "TERMWIDTH", RackWidth.ToString(), "TermName", new Point3d(0, (-4 * (i)) - 2, 0), true, btrAdd2, trans, br2);
                           //SEVEN attribute - Full Description
                        AttributeDefinition attDefinition7 = new AttributeDefinition();
                        AttributeAdd newATT7 = new AttributeAdd(attDefinition7, 1.8, "FULL DESCRIPTION", fullDescription, "TermName", new Point3d(0, (-4 * (i)) - 2, 0), true, btrAdd2, trans, br2);
                        //EIGHT attribute - Term Depth
                        AttributeDefinition attDefinition8 = new AttributeDefinition();
                        AttributeAdd newATT8 = new AttributeAdd(attDefinition8, 1.8, "TERMDEPTH", DepthOfPanel, "TermName", new Point3d(0, (-4 * (i)) - 2, 0), true, btrAdd2, trans, br2);

                    }

                    // This runs before trans commits, so its StartTransaction nests inside trans.
                    // Its changes become permanent only when trans commits.
                    if (jigRes.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                        ChangeTermDescription(PatchName, fullDescription);

                    // Commits the definitions, references and attributes. After a cancelled jig
                    // the first definition is still committed, without a reference.
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Draws the first terminal row at the block origin. The RackWidth parameter receives
        /// BlockWidth (14), so the horizontal extent is -8..6 after the constant -1 shift
        /// applied to every x.
        /// </summary>
        private DBObjectCollection OneConnector(string NameOfPatch, double RackWidth, DBObjectCollection ents)
        {
            // With RackWidth 14, the left box spans x -8 to -5 and y -0.5 to -3.5.
            Point3d[] pts = new Point3d[]
           {   new Point3d(-RackWidth/2-1,-0.5,0),
               new Point3d(((-RackWidth/2)+3)-1,-0.5,0),
               new Point3d(((-RackWidth/2)+3)-1,-3.5,0),
               new Point3d(-RackWidth/2-1,-3.5,0),
           };
            int bound = pts.GetUpperBound(0);

            for (int i = 0; i <= bound; i++)
            {
                // The last corner wraps to index 0, so the four lines close the rectangle.
                int j = (i == bound) ? 0 : i + 1;
                Line acLine = new Line(pts[i], pts[j]);
                acLine.Layer = "TermBorder";
                acLine.LineWeight = LineWeight.LineWeight030;
                ents.Add(acLine);
            }
            // The right box spans x 3 to 6 over the same height as the left one.
            Point3d[] pts2 = new Point3d[]
           {   new Point3d((RackWidth/2)-3-1,-0.5,0),
               new Point3d(((RackWidth/2))-1,-0.5,0),
               new Point3d(((RackWidth/2))-1,-3.5,0),
               new Point3d((RackWidth/2)-3-1,-3.5,0),
           };
            int bound2 = pts.GetUpperBound(0);

            for (int i = 0; i <= bound2; i++)
            {
                int j = (i == bound2) ? 0 : i + 1;
                Line acLine = new Line(pts2[i], pts2[j]);
                acLine.Layer = "TermBorder";
                acLine.LineWeight = LineWeight.LineWeight030;
                ents.Add(acLine);
            }


            // A horizontal line at y -2 joins the inner edges of the two boxes, from x 3 to -5.
            Line acLine3 = new Line(new Point3d((RackWidth / 2) - 3-1, -2, 0), new Point3d((-RackWidth / 2) + 3-1, -2, 0));
            acLine3.Layer = "TermBorder";
            acLine3.LineWeight = LineWeight.LineWeight030;
            ents.Add(acLine3);



            double NumberPosition = 0;
            // Two-digit start numbers move both labels 0.5 to the left. For example, 12 puts the
            // left label at x -7.5 instead of -7.
            if (StartNumber < 10)
            {
                NumberPosition = 0;
            }
            else
            {
                NumberPosition = -0.5;
            }
                MText Text = new MText();

                Text.Location = new Point3d(((-RackWidth / 2) + 1)-1 + NumberPosition, -1, 0);
                Text.TextHeight = 1.5;
                Text.Layer = "TermNumber";

                Text.Contents = StartNumber.ToString();

                ents.Add(Text);

                MText Text2 = new MText();

                // The right label sits at x 4.2 (7 - 1.8 - 1), inside the right box.
                Text2.Location = new Point3d(((RackWidth / 2) - 1.8)-1 + NumberPosition, -1, 0);
                Text2.TextHeight = 1.5;
                Text2.Layer = "TermNumber";

                Text2.Contents = StartNumber.ToString();

                ents.Add(Text2);

            // The letters sit just inside the inner box edges, at x -4.5 and x 2, slightly below
            // the joining line.
            if (Direction.Equals("F"))
            {
                MText Text3 = new MText();

                Text3.Location = new Point3d(((-RackWidth / 2) + 3.5)-1, (-2.2), 0);
                Text3.TextHeight = 1;
                Text3.Layer = "TermDirection";

                Text3.Contents = "A";

                ents.Add(Text3);

                MText Text4 = new MText();

                Text4.Location = new Point3d(((RackWidth / 2) - 4)-1, (-2.2), 0);
                Text4.TextHeight = 1;
                Text4.Layer = "TermDirection";

                Text4.Contents = "B";

                ents.Add(Text4);
            }
            else if (Direction.Equals("R"))
            {
                MText Text3 = new MText();

                Text3.Location = new Point3d(((-RackWidth / 2) + 3.5)-1, (-2.2), 0);
                Text3.TextHeight = 1;
                Text3.Layer = "TermDirection";

                Text3.Contents = "B";

                ents.Add(Text3);

                MText Text4 = new MText();

                Text4.Location = new Point3d(((RackWidth / 2) - 4)-1, (-2.2), 0);
                Text4.TextHeight = 1;
                Text4.Layer = "TermDirection";

                Text4.Contents = "A";

                ents.Add(Text4);
            }
            // Returns the same collection it was given. CreatePanel ignores the return value and
            // reads the collection it passed in.
            return ents;
        }

        /// <summary>
        /// Draws the same row as OneConnector, moved down by the given position, usually -4*i. k is
        /// one less than the number shown.
        /// </summary>
        private DBObjectCollection MultipleConnector(string NameOfPatch, double RackWidth, DBObjectCollection ents, double position, int k)
        {
            Point3d[] pts = new Point3d[]
           {   new Point3d(-RackWidth/2-1,(position - 0.5),0),
               new Point3d(((-RackWidth/2)+3)-1,(position - 0.5),0),
               new Point3d(((-RackWidth/2)+3)-1,(position - 3.5),0),
               new Point3d(-RackWidth/2-1,(position - 3.5),0),
           };
            int bound = pts.GetUpperBound(0);

            for (int i = 0; i <= bound; i++)
            {
                int j = (i == bound) ? 0 : i + 1;
                Line acLine = new Line(pts[i], pts[j]);
                acLine.Layer = "TermBorder";
                acLine.LineWeight = LineWeight.LineWeight030;
                ents.Add(acLine);
            }
            Point3d[] pts2 = new Point3d[]
           {   new Point3d((RackWidth/2)-3-1,(position - 0.5),0),
               new Point3d(((RackWidth/2))-1,(position - 0.5),0),
               new Point3d(((RackWidth/2))-1,(position - 3.5),0),
               new Point3d((RackWidth/2)-3-1,(position - 3.5),0),
           };
            int bound2 = pts.GetUpperBound(0);

            for (int i = 0; i <= bound2; i++)
            {
                int j = (i == bound2) ? 0 : i + 1;
                Line acLine = new Line(pts2[i], pts2[j]);
                acLine.Layer = "TermBorder";
                acLine.LineWeight = LineWeight.LineWeight030;
                ents.Add(acLine);
            }

            Line acLine3 = new Line(new Point3d((RackWidth / 2) - 3-1, (position - 2), 0), new Point3d((-RackWidth / 2) + 3-1, (position - 2), 0));
            acLine3.Layer = "TermBorder";
            acLine3.LineWeight = LineWeight.LineWeight030;
            ents.Add(acLine3);

            // k below 9 means the label is 1 to 9, a single digit. From k = 9, which shows "10",
            // the left label moves from x -7 to -7.5.
            if (k < 9)
            {
                MText Text = new MText();

                Text.Location = new Point3d(((-RackWidth / 2) + 1)-1, (position - 1), 0);
                Text.TextHeight = 1.5;
                Text.Layer = "TermNumber";

                Text.Contents = (k + 1).ToString();

                ents.Add(Text);
            }
            else
            {

                MText Text = new MText();

                Text.Location = new Point3d(((-RackWidth / 2) + 0.5)-1, (position - 1), 0);
                Text.TextHeight = 1.5;
                Text.Layer = "TermNumber";

                Text.Contents = (k + 1).ToString();

                ents.Add(Text);
            }

            // The right label follows the same rule, at x 4.1 for one digit and x 3.6 for two.
            if (k < 9)
            {
                MText Text2 = new MText();

                Text2.Location = new Point3d(((RackWidth / 2) - 1.9)-1, (position - 1), 0);
                Text2.TextHeight = 1.5;
                Text2.Layer = "TermNumber";

                Text2.Contents = (k+1).ToString();

                ents.Add(Text2);
            }
            else
            {

                MText Text2 = new MText();

                Text2.Location = new Point3d(((RackWidth / 2) - 2.4)-1, (position - 1), 0);
                Text2.TextHeight = 1.5;
                Text2.Layer = "TermNumber";

                Text2.Contents = (k+1).ToString();

                ents.Add(Text2);
            }
            // These letter positions match row 0, except that y is moved by the position argument.
            if (Direction.Equals("F"))
            {
                MText Text3 = new MText();

                Text3.Location = new Point3d(((-RackWidth / 2) + 3.5)-1, (position - 2.2), 0);
                Text3.TextHeight = 1;
                Text3.Layer = "TermDirection";

                Text3.Contents = "A";

                ents.Add(Text3);

                MText Text4 = new MText();

                Text4.Location = new Point3d(((RackWidth / 2) - 4)-1, (position - 2.2), 0);
                Text4.TextHeight = 1;
                Text4.Layer = "TermDirection";

                Text4.Contents = "B";

                ents.Add(Text4);
            }
            else if (Direction.Equals("R"))
            {
                MText Text3 = new MText();

                Text3.Location = new Point3d(((-RackWidth / 2) + 3.5)-1, (position - 2.2), 0);
                Text3.TextHeight = 1;
                Text3.Layer = "TermDirection";

                Text3.Contents = "B";

                ents.Add(Text3);

                MText Text4 = new MText();

                Text4.Location = new Point3d(((RackWidth / 2) - 4)-1, (position - 2.2), 0);
                Text4.TextHeight = 1;
                Text4.Layer = "TermDirection";

                Text4.Contents = "A";

                ents.Add(Text4);
            }
            return ents;
        }

        /// <summary>
        /// Walks every record in the block table, including model space and other block
        /// definitions. Each reference whose TERMNAME equals BlockName gets the quantity written
        /// into its QUANTITY attribute.
        /// </summary>
        private void findQuantity(String BlockName, double Quantity)
        {
            BlockReference BRforLocation;
            // Get the current document and database
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            HostApplicationServices _hostAcadApp = HostApplicationServices.Current;

            // Start a transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Open the Block table for read
                BlockTable acBlkTbl;
                acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId,
                                                OpenMode.ForRead) as BlockTable;

                foreach (ObjectId BTRid in acBlkTbl)
                {
                    BlockTableRecord btr = acTrans.GetObject(BTRid, OpenMode.ForRead) as BlockTableRecord;
                    foreach (ObjectId BRInBTR in btr)
                    {
                        DBObject BR = acTrans.GetObject(BRInBTR, OpenMode.ForRead);
                        if (BR is BlockReference)
                        {
                            // An AutoCAD runtime exception while reading one reference's
                            // attributes is ignored, and the scan goes on to the next entity.
                            try
                            {
                                BlockReference block = (BlockReference)BR;
                                ObjectId blockId = block.ObjectId;
                                AttributeCollection attCol = block.AttributeCollection;
                                foreach (ObjectId attId in attCol)
                                {
                                    AttributeReference attRef = (AttributeReference)acTrans.GetObject(attId, OpenMode.ForRead);
                                    if (attRef.Tag.Equals("TERMNAME"))
                                    {
                                        if (attRef.TextString.Equals(BlockName))
                                        {
                                            BRforLocation = block;
                                            // The double is written with ToString, so 4 becomes
                                            // "4" and 2.5 becomes "2.5".
                                            setLocation(BRforLocation, acTrans, Quantity.ToString());
                                        }
                                    }
                                }
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception)
                            {
                            }
                        }
                    }
                }

                // Commit the transaction
                acTrans.Commit();
            }
        }

        /// <summary>
        /// Every attribute is opened for write, but only those tagged QUANTITY change. A reference
        /// without that tag is left unchanged.
        /// </summary>
        private void setLocation(BlockReference BRforLocation, Transaction trans, string Unit)
        {
            AttributeCollection attCol = BRforLocation.AttributeCollection;
            foreach (ObjectId attId in attCol)
            {
                AttributeReference attRef = (AttributeReference)trans.GetObject(attId, OpenMode.ForWrite);
                if (attRef.Tag.Equals("QUANTITY"))
                {
                    attRef.TextString = Unit;
                }

            }
        }

        /// <summary>
        /// Uses the same table-wide scan as findQuantity, matching TERMNAME against BlockName. It
        /// hands every matching reference to ChangeDescription within one transaction.
        /// </summary>
        private void ChangeTermDescription(String BlockName, string UnitDescription)
        {
            BlockReference BRforLocation;
            // Get the current document and database
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            HostApplicationServices _hostAcadApp = HostApplicationServices.Current;

            // Start a transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Open the Block table for read
                BlockTable acBlkTbl;
                acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId,
                                                OpenMode.ForRead) as BlockTable;

                foreach (ObjectId BTRid in acBlkTbl)
                {
                    BlockTableRecord btr = acTrans.GetObject(BTRid, OpenMode.ForRead) as BlockTableRecord;
                    foreach (ObjectId BRInBTR in btr)
                    {
                        DBObject BR = acTrans.GetObject(BRInBTR, OpenMode.ForRead);
                        if (BR is BlockReference)
                        {
                            try
                            {
                                BlockReference block = (BlockReference)BR;
                                ObjectId blockId = block.ObjectId;
                                AttributeCollection attCol = block.AttributeCollection;
                                foreach (ObjectId attId in attCol)
                                {
                                    AttributeReference attRef = (AttributeReference)acTrans.GetObject(attId, OpenMode.ForRead);
                                    if (attRef.Tag.Equals("TERMNAME"))
                                    {
                                        if (attRef.TextString.Equals(BlockName))
                                        {
                                            BRforLocation = block;
                                            // A reference with more than one TERMNAME attribute
                                            // equal to BlockName would be passed once for each
                                            // such attribute.
                                            ChangeDescription(BRforLocation, acTrans, UnitDescription);
                                        }
                                    }
                                }
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception)
                            {
                            }
                        }
                    }
                }

                // Commit the transaction
                acTrans.Commit();
            }
        }

        /// <summary>
        /// Overwrites FULL DESCRIPTION only when the new text differs and is not empty. An empty
        /// description therefore never clears an existing one.
        /// </summary>
        private void ChangeDescription(BlockReference BRforLocation, Transaction trans, string Unit)
        {
            AttributeCollection attCol = BRforLocation.AttributeCollection;
            foreach (ObjectId attId in attCol)
            {
                AttributeReference attRef = (AttributeReference)trans.GetObject(attId, OpenMode.ForWrite);
                if (attRef.Tag.Equals("FULL DESCRIPTION"))
                {
                    if((!attRef.TextString.Equals(Unit)) && (!Unit.Equals("")))
                    { 
                        attRef.TextString = Unit;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the FULL DESCRIPTION of the last matching TERMNAME reference that has a
        /// non-empty description, with the trailing comma removed. It returns "" when nothing
        /// matches. The UnitDescription argument is only passed through to getDescription.
        /// </summary>
        private String findTermDescription(String BlockName, String UnitDescription)
        {
            string returnvalue = "";
            BlockReference BRforLocation;
            // Get the current document and database
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            HostApplicationServices _hostAcadApp = HostApplicationServices.Current;

            // Start a transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Open the Block table for read
                BlockTable acBlkTbl;
                acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId,
                                                OpenMode.ForRead) as BlockTable;

                foreach (ObjectId BTRid in acBlkTbl)
                {
                    BlockTableRecord btr = acTrans.GetObject(BTRid, OpenMode.ForRead) as BlockTableRecord;
                    foreach (ObjectId BRInBTR in btr)
                    {
                        DBObject BR = acTrans.GetObject(BRInBTR, OpenMode.ForRead);
                        if (BR is BlockReference)
                        {
                            try
                            {
                                BlockReference block = (BlockReference)BR;
                                ObjectId blockId = block.ObjectId;
                                AttributeCollection attCol = block.AttributeCollection;
                                foreach (ObjectId attId in attCol)
                                {
                                    AttributeReference attRef = (AttributeReference)acTrans.GetObject(attId, OpenMode.ForRead);
                                    if (attRef.Tag.Equals("TERMNAME"))
                                    {
                                        if (attRef.TextString.Equals(BlockName))
                                        {
                                            BRforLocation = block;
                                            // getDescription is called twice for each match, once
                                            // to test the value and once to read it.
                                            if (!getDescription(BRforLocation, acTrans, UnitDescription).Equals(""))
                                            { 
                                                // The last matching reference with a non-empty
                                                // description wins, because each match overwrites
                                                // returnvalue.
                                                returnvalue = getDescription(BRforLocation, acTrans, UnitDescription) + ",";
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception)
                            {
                            }
                        }
                    }
                }

                // Commit the transaction
                acTrans.Commit();
            }
            // This removes only the comma added above. For example, "RJ45," becomes "RJ45,," and
            // is returned as "RJ45,".
            if (returnvalue.Length > 0)
                returnvalue = returnvalue.Remove(returnvalue.Length - 1);
            return returnvalue;
        }

        /// <summary>
        /// Returns the text of the last FULL DESCRIPTION attribute on the reference, or "" when it
        /// has none. The Unit argument is not read.
        /// </summary>
        private string getDescription(BlockReference BRforLocation, Transaction trans, string Unit)
        {
            string returnValue = "";
            AttributeCollection attCol = BRforLocation.AttributeCollection;
            foreach (ObjectId attId in attCol)
            {
                AttributeReference attRef = (AttributeReference)trans.GetObject(attId, OpenMode.ForRead);
                if (attRef.Tag.Equals("FULL DESCRIPTION"))
                {

                    returnValue = attRef.TextString;
                }
            }
            return returnValue;
        }
    }
}
