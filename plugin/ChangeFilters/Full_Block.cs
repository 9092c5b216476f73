/*
 * Builds a new AutoCAD block definition for a device and lets the user place one reference of it
 * in model space. CreateBlock_Full copies the input and output description strings into static
 * fields, picks an unused block name and calls SquareOfLines_Full. SquareOfLines_Full first runs
 * Block_Height to size the box from the side with more signals. It then draws the border, one
 * connector row per input on the left and per output on the right, and the manufacturer and model
 * labels. The static fields number, temps, temp_ints and temp_outs carry the current row between
 * these helpers, so they are reset before each side is drawn. After a successful drag,
 * AttributeAdd objects are created for SYSNAME, LOCATION, IP, MODEL, options, POWER and USER at y
 * positions derived from the computed height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Autodesk.AutoCAD.ApplicationServices;

using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.Colors;
using PathFinder;
using CreateTerm;

namespace ChangeFilters
{
    /// <summary>
    /// All layout state is held in static fields, so every instance shares it and each
    /// CreateBlock_Full call overwrites what the previous call left.
    /// </summary>
    class Full_Block
    {
        /// <summary>
        /// Box height in drawing units, set by Block_Height; Borders_Square and the attribute
        /// positions in CreateBlock_Full read it, so it must be computed before either.
        /// </summary>
        private static int height;
        /// <summary>
        /// Copies of the Ins and Outs arguments, read by Block_Height and SquareOfLines_Full
        /// instead of parameters; each is a backslash-separated list of segments shaped
        /// Layer:count_Type(Description.
        /// </summary>
        private static string Ins1, Outs1;
        private static List<String> typeofsignal1;
        //FOR BLOCK HEIGHT
        private static int number, sum_ins, sum_outs, temps, temp_ints, temp_outs;
        /// <summary>
        /// Parsed from the segment currently being drawn; the layer names also prefix the _Note and
        /// _Conn layers.
        /// </summary>
        private static string Description, Type, Layer_in, Layer_out;
        //Position numbers
        private List<int> position_chosen = new List<int>();
        private static int number_ins, number_outs;
        /// <summary>
        /// Text for the manufacturer and model labels inside the definition, taken from manuf1 and
        /// mod1 rather than Manufacturer and Model.
        /// </summary>
        private static string manuf, mod;
        //Half width of the block
        private static double length = 16;

        /// <summary>
        /// If a block with the sanitized name already exists, block_name must end in an underscore
        /// and an integer, because that suffix is parsed to find a free name.
        /// </summary>
        public void CreateBlock_Full(string block_name, string Sysname, string Power, string Ins, string Outs, List<string> typeofsignal, string Manufacturer, string Model, List<string> HardOptions, string manuf1, string mod1, List<string> SoftOptions, string Location, string IP_Addr, string User)
        {
            // The document lock is held for the whole build, which AutoCAD requires when writing
            // to the database outside a normal command context.
            using (Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                Ins1 = Ins;
                Outs1 = Outs;
                typeofsignal1 = typeofsignal;
                manuf = manuf1;
                mod = mod1;
                Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;
                Editor ed = doc.Editor;
                Transaction tr = db.TransactionManager.StartTransaction();

                using (tr)
                {
                    BlockTable bt =
                        (BlockTable)tr.GetObject(
                            db.BlockTableId, OpenMode.ForRead);

                    // While the sanitized name is taken, the last underscore part is incremented
                    // and only the first part is kept, e.g. Amp_2 becomes Amp_3 and A_B_2 becomes
                    // A_3; the sanitized form is tested because that is the name stored.
                    string blockName = "";
                    do
                    {
                        string block_name_copy = RemoveSpecialCharacters(block_name);
                        if (bt.Has(block_name_copy))
                        {

                            string[] temp_words = block_name.Split('_');
                            int temp = Convert.ToInt32(temp_words[temp_words.Count() - 1]);
                            temp += 1;
                            block_name = temp_words[0] + "_" + temp;
                            blockName = block_name;
                        }
                        else
                            blockName = block_name;
                    } while (bt.Has(RemoveSpecialCharacters(block_name)));
                    //New block
                    BlockTableRecord btr = new BlockTableRecord();
                    btr.Name = RemoveSpecialCharacters(blockName);

                    // The table was opened for read, and Add needs write access.
                    bt.UpgradeOpen();
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.UpdateScreen();
                    ObjectId btrId = bt.Add(btr);
                    // Registering the record with the transaction ties it and its entities to the
                    // commit.
                    tr.AddNewlyCreatedDBObject(btr, true);

                    // This call also sets height, which the attribute positions below depend on.
                    DBObjectCollection ents =
                           SquareOfLines_Full(length, btrId);

                    foreach (Entity ent in ents)
                    {
                        btr.AppendEntity(ent);
                        btr.Explodable = true;
                        tr.AddNewlyCreatedDBObject(ent, true);
                    }

                    MyBlockJig blockJig = new MyBlockJig();
                    // A reference is inserted only when the drag prompt returns OK, at the point
                    // it gives back.
                    PromptResult loopOpt = blockJig.DragMe(btr.ObjectId,
                                                                out Point3d position);
                    if (loopOpt.Status == PromptStatus.OK)
                    {
                        BlockTableRecord space =
                            (BlockTableRecord)tr.GetObject(
                                                   bt[BlockTableRecord.ModelSpace],
                                                   OpenMode.ForWrite);

                        BlockReference acBlkRef = new BlockReference(position, btrId);
                        space.AppendEntity(acBlkRef);
                        acBlkRef.BlockUnit = UnitsValue.Millimeters;
                        tr.AddNewlyCreatedDBObject(acBlkRef, true);

                        AttributeDefinition attdef_name = new AttributeDefinition();
                        // SYSNAME sits at y = 3, just above the top border at y = 2.
                        AttributeAdd attr_Sysname = new AttributeAdd(attdef_name, 2.5, "SYSNAME", Sysname,
                            "Device_Sysname", new Point3d(0, 3, 0), false, btr, tr, acBlkRef);

                        AttributeDefinition attdef_Loc = new AttributeDefinition();
                        // Rows under the box are placed from its bottom edge at -height + 2: for
                        // height 16, LOCATION goes to y = -17, IP to -20 and MODEL to -27.
                        AttributeAdd attr_Location = new AttributeAdd(attdef_Loc, 2.0, "LOCATION", Location,
                            "Comment", new Point3d(0, -height - 1, 0), false, btr, tr, acBlkRef);

                        AttributeDefinition attdef_IP = new AttributeDefinition();
                        AttributeAdd attr_IP = new AttributeAdd(attdef_IP, 2.0, "IP", IP_Addr,
                            "Comment", new Point3d(0, -height - 4, 0), false, btr, tr, acBlkRef);

                        AttributeDefinition attdef_Mod = new AttributeDefinition();
                        AttributeAdd attr_Mod = new AttributeAdd(attdef_Mod, 2.0, "MODEL", Manufacturer + " " + Model,
                            "Comment", new Point3d(0, -height - 11, 0), true, btr, tr, acBlkRef);

                        //HARD options GENERATOR
                        for (int i = 0; i < HardOptions.Count(); i++)
                        {
                            // Each hard option gets the tag HARD OPTION n counting from 1, all at
                            // the MODEL point; an empty list adds none.
                            AttributeDefinition attdef_ho = new AttributeDefinition();
                            AttributeAdd attr_ho = new AttributeAdd(attdef_ho, 2.0, "HARD OPTION " + (i + 1), HardOptions.ElementAt(i),
                                "Comment", new Point3d(0, -height - 11, 0), true, btr, tr, acBlkRef);
                          
                        }
                        //Software options GENERATOR
                        for (int i = 0; i < SoftOptions.Count(); i++)
                        {
                            // Software options follow the same rule with the tag OPTION n.
                            AttributeDefinition attdef_so = new AttributeDefinition();
                            AttributeAdd attr_so = new AttributeAdd(attdef_so, 2.0, "OPTION " + (i + 1), SoftOptions.ElementAt(i),
                                "Comment", new Point3d(0, -height - 11, 0), true, btr, tr, acBlkRef);
                          
                        }
                        AttributeDefinition attdef_power = new AttributeDefinition();
                        // POWER and USER sit 0.5 above the bottom border line, inside the box.
                        AttributeAdd attr_Power = new AttributeAdd(attdef_power, 2.0, "POWER", Power,
                            "Comment", new Point3d(0, -height + 2.5, 0), false, btr, tr, acBlkRef);

                        AttributeDefinition attdef_user = new AttributeDefinition();
                        AttributeAdd attr_User = new AttributeAdd(attdef_user, 2.0, "USER", User,
                            "Comment", new Point3d(0, -height + 2.5, 0), true, btr, tr, acBlkRef);
                    }

                    // Commit runs even when the drag was cancelled, so the new definition stays in
                    // the block table without a reference.
                    tr.Commit();
                }
            }
        }

        //Creating Block Of Square
        private DBObjectCollection SquareOfLines_Full(double length, ObjectId btrId)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            DBObjectCollection ents = new DBObjectCollection();

            // Block_Height must run before Borders_Square reads height; it leaves number and both
            // sums at zero.
            Block_Height();

            Borders_Square(ents);
            string[] Inputs_type = Ins1.Split('\\');
            //DEVICE_IN
            temp_ints = 0;
            // Both start at 0, so the first input row is row 0 at y = -6.
            temps = 0;
            for (int i = 0; i < Inputs_type.Count(); i++)
            {
                string temp = Inputs_type[i];   //Type of Input with number
                string[] words = temp.Split(':');

                Layer_in = words[0];     //Layer of input
                // The test is on the whole Ins1 text, so one occurrence of No anywhere skips every
                // input segment.
                if (Ins1.Contains("No"))
                    break;
                else
                    Inputs(words, ents);
            }
            //DEVICE_OUT 
            string[] Outputs_type = Outs1.Split('\\');
            number = 0;
            temp_outs = 0;
            // temps still holds the input pass's next row, and clearing it keeps that count out of
            // temp_outs.
            temps = 0;
            for (int i = 0; i < Outputs_type.Count(); i++)
            {
                string temp = Outputs_type[i];   //Type of Output with number
                string[] words = temp.Split(':');

                Layer_out = words[0];     //Layer of output
                if (Outs1.Contains("No"))
                    break;
                else
                    Outputs(words, ents);
            }
            //Manufacturer atributes

            mod_manuf_attribute(ents, db);

            return ents;
        }
        //*************! Creating Block Of Square

        //Borders of Square
        private static void Borders_Square(DBObjectCollection ents)
        {
            // Corners of the box; with height 16 they are (-16,-14), (16,-14), (16,2) and (-16,2).
            Point3d[] points1 = new Point3d[4] {
                            new Point3d(-length,-height+2,0),
                            new Point3d(length,-height+2,0),
                            new Point3d(length,2,0),
                            new Point3d(-length,2,0)};
            // i is the last index, 3; next wraps to 0 at j = 3, so the fourth line closes the
            // rectangle.
            for (int i = points1.GetUpperBound(0), j = 0; j <= i; j++)
            {
                int next = j == i ? 0 : j + 1;
                Line acLine = new Line(points1[j], points1[next]);
                acLine.LineWeight = LineWeight.LineWeight030;
                // Add the new object to the block table record and the transaction
                try
                {
                    // Any AutoCAD exception from this assignment is swallowed and the line's layer
                    // stays unchanged.
                    acLine.Layer = "Device_Border";
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                }
                ents.Add(acLine);
            }
        }
        //*************! Borders of Square
        private static void Block_Height_Ins(string[] temp_words)
        {
            // Reads only the count before the first underscore after the colon, e.g. 3 from
            // Audio:3_XLR(Mic, and adds it to the total.
            string s1;
            //Input
            s1 = temp_words[1]; //Take "number_Type-s(description)"
            temp_words = s1.Split('_');
            number = Convert.ToInt32(temp_words[0]);  //Number of signals

            sum_ins += number;   //Amount of sum Ins
            // temps is 0 throughout Block_Height, so this leaves temp_ints at 0.
            temp_ints = temps;
        }
        private static void Block_Height_Outs(string[] temp_words)
        {
            string s1;
            //Output
            s1 = temp_words[1]; //Take "number_Type-s(description)"
            temp_words = s1.Split('_');
            number = Convert.ToInt32(temp_words[0]);  //Number of signals

            sum_outs += number;   //Amount of sum Outputs
            temp_outs = temps;
        }

        private void Block_Height()
        {
            string[] Inputs_type = Ins1.Split('\\');
            //DEVICE_IN
            sum_ins = 0;
            temp_ints = 0;
            temps = 0;
            for (int i = 0; i < Inputs_type.Count(); i++)
            {
                string temp = Inputs_type[i];   //Type of Input with number
                string[] words = temp.Split(':');

                Layer_in = words[0];     //Layer of input
                // Unlike the output loop, this does not break; it zeroes sum_ins on each pass, so
                // no input rows are counted.
                if (Ins1.Contains("No"))
                    sum_ins = 0;
                else
                    Block_Height_Ins(words);
            }
            //DEVICE_OUT 
            string[] Outputs_type = Outs1.Split('\\');
            number = 0;
            sum_outs = 0;
            temp_outs = 0;
            temps = 0;
            for (int i = 0; i < Outputs_type.Count(); i++)
            {
                string temp = Outputs_type[i];   //Type of Output with number
                string[] words = temp.Split(':');

                Layer_out = words[0];     //Layer of output
                if (Outs1.Contains("No"))
                    break;
                else
                    Block_Height_Outs(words);
            }
            //MAX Height
            if (sum_ins < sum_outs)
            {
                // Each row takes 4 units, plus 8 for margins; e.g. 3 inputs and 5 outputs give 5 *
                // 4 + 8 = 28, leaving 4 units below the last stub.
                height = sum_outs * 4 + 8;
            }
            else
            {
                height = sum_ins * 4 + 8;
            }
            // height is the only result kept; the counters are cleared for the drawing pass.
            sum_ins = 0;
            sum_outs = 0;
            number = 0;
        }

        //Huge function of inputs instance
        private void Inputs(string[] temp_words, DBObjectCollection ents)
        {
            string s1;
            //Input
            s1 = temp_words[1]; //Take "number_Type-s(description)"
            // The count is the text before the first underscore, Type runs from there to the first
            // '(', and Description follows it; a segment lacking '_' or '(' makes the index lookup
            // throw.
            temp_words = s1.Split('_');
            number = Convert.ToInt32(temp_words[0]);  //Number of signals
            s1 = temp_words[1];
            temp_words = s1.Split('(');

            Type = temp_words[0];
            Description = temp_words[1];

            // Rows continue from temp_ints, so segments stack: with counts 2 then 1, rows 0 and 1
            // sit at y = -6 and -10, and the next segment draws row 2 at y = -14.
            for (int i = temp_ints; i < number + temp_ints; i++)
            {
                AttributeDefinition attdef1 = new AttributeDefinition();
                attdef1.Tag = Type;
                try
                {
                    attdef1.Layer = Layer_in;
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                }
                attdef1.TextString = Type;
                attdef1.Height = 1.6;
                // The type label is right-aligned 1 unit outside the left border, 0.5 above its
                // stub.
                Point3d pp = new Point3d(-length - 1, -6 - i * 4 + 0.5, 0);
                attdef1.HorizontalMode = TextHorizontalMode.TextRight;
                attdef1.AlignmentPoint = pp;
                attdef1.Constant = true;
                attdef1.Verifiable = true;
                ents.Add(attdef1);
                //Now we will insert description!
                AttributeDefinition attdef2 = new AttributeDefinition();
                // With more than one signal each description gets a 1-based index, e.g. Mic 1, Mic
                // 2; a single signal keeps the bare text.
                attdef2.Tag = Description;
                //Number of bit increment
                if (number > 1)
                    attdef2.TextString = Description + " " + (i - temp_ints + 1);
                else
                    attdef2.TextString = Description;
                try
                {
                    attdef2.Layer = Layer_in + "_Note";
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                }
                attdef2.Height = 1.8;

                attdef2.HorizontalMode = TextHorizontalMode.TextLeft;
                // The description is left-aligned 1 unit inside the border, 0.6 below the stub.
                attdef2.Position = new Point3d(-length + 1, -6 - i * 4 - 0.6, 0);
                attdef2.Constant = true;
                attdef2.Verifiable = true;
                ents.Add(attdef2);

                // Also sets temps to i + 1, which becomes the next segment's starting row.
                Lines_Square_Ins(ents, i);
            }
            // With a count of 0 the loop is skipped and temps still holds the previous end, so the
            // start row is unchanged.
            temp_ints = temps;
        }
        //Huge function of outputs instance
        private void Outputs(string[] temp_words, DBObjectCollection ents)
        {
            string s1;
            //Output
            s1 = temp_words[1]; //Take "number_Type-s(description)"
            temp_words = s1.Split('_');
            number = Convert.ToInt32(temp_words[0]);  //Number of signals
            s1 = temp_words[1];
            temp_words = s1.Split('(');

            Type = temp_words[0];
            Description = temp_words[1];

            // Mirrors Inputs on the right side, reusing temps and starting rows at temp_outs.
            for (int i = temp_outs; i < number + temp_outs; i++)
            {
                AttributeDefinition attdef1 = new AttributeDefinition();
                attdef1.Tag = Type;
                try
                {
                    attdef1.Layer = Layer_out;
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                }
                attdef1.TextString = Type;
                attdef1.Height = 1.6;
                // This label has no alignment set, so Position places it, starting 1 unit outside
                // the right border.
                attdef1.Position = new Point3d(length + 1, -6 - i * 4 + 0.5, 0);
                attdef1.Constant = true;
                attdef1.Verifiable = true;
                ents.Add(attdef1);
                //Now we will insert description!
                AttributeDefinition attdef2 = new AttributeDefinition();
                attdef2.Tag = Description;
                //Number of bit increment
                if (number > 1)
                    attdef2.TextString = Description + " " + (i - temp_outs + 1);
                else
                    attdef2.TextString = Description;

                // The description is right-aligned 1 unit inside the right border.
                Point3d pp = new Point3d(length - 1, -6 - i * 4 - 0.6, 0);
                attdef2.HorizontalMode = TextHorizontalMode.TextRight;
                attdef2.AlignmentPoint = pp;
                try
                {
                    attdef2.Layer = Layer_out + "_Note";
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                }
                attdef2.Height = 1.8;
                attdef2.Constant = true;
                attdef2.Verifiable = true;
                ents.Add(attdef2);

                Lines_Square_Outs(ents, i);
            }
            temp_outs = temps;
        }
        //MODEL + MANUFACTURER
        private void mod_manuf_attribute(DBObjectCollection ents, Database db)
        {
            AttributeDefinition attdef_manuf = new AttributeDefinition();
            attdef_manuf.Tag = "MANUFACTURER";
            try
            {
                attdef_manuf.Layer = "Device_Manuf";
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
            }
            // Centered at y = -0.8 near the top of the box; text longer than 15 characters drops
            // from height 2 to 1.5.
            Point3d pp = new Point3d(0, -12 + 11.2, 0);
            attdef_manuf.HorizontalMode = TextHorizontalMode.TextCenter;
            attdef_manuf.AlignmentPoint = pp;
            attdef_manuf.TextString = manuf;
            attdef_manuf.Constant = true;
            attdef_manuf.LockPositionInBlock = true;
            attdef_manuf.Height = 2;
            if (manuf.Length > 15)
                attdef_manuf.Height = 1.5;
            ents.Add(attdef_manuf);
            //if empty!
            if (mod.Contains("No"))
            {
                // When mod contains No, the model text comes from Change_Variable, and
                // purgeValueString is called right after reading it.
                mod = Change_Variable.getValueString();
                Change_Variable.purgeValueString();
            }
            AttributeDefinition attdef_mod = new AttributeDefinition();
            attdef_mod.Tag = "MODEL";
            try
            {
                attdef_mod.Layer = "Device_Model";
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
            }
            attdef_mod.TextString = mod;
            // The model sits below the manufacturer at y = -3.5 and uses the database's current
            // text style.
            Point3d pp2 = new Point3d(0, -3.5, 0);
            attdef_mod.HorizontalMode = TextHorizontalMode.TextCenter;
            attdef_mod.AlignmentPoint = pp2;
            attdef_mod.TextStyleId = db.Textstyle;
            attdef_mod.LockPositionInBlock = true;
            attdef_mod.Constant = true;
            attdef_mod.Height = 2;

            if (mod.Length > 15)
                attdef_mod.Height = 1.5;
            ents.Add(attdef_mod);
        }

        private void Lines_Square_Ins(DBObjectCollection ents, int j)
        {
            // Stub from the left border at x = -16 out to x = -22, at the row's y = -6 - 4j.
            Point3d[] points1 = new Point3d[2] {
                new Point3d(-length, -6 - j * 4, 0),
                new Point3d(-length - 6, -6 - j * 4, 0)};


            Line acLine = new Line(points1[0], points1[1]);

            try
            {
                acLine.Layer = Layer_in + "_Conn";
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
            }
            ents.Add(acLine);
            // Records the next free row for Inputs.
            temps = j + 1;
        }

        //Delete symbols from string
        public static string RemoveSpecialCharacters(string str)
        {
            // Keeps only ASCII digits, letters, dot and underscore, e.g. Amp-1 (A)_2 becomes
            // Amp1A_2; input with none of these gives an empty string.
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_')
                {
                    sb.Append(c);
                }

            }
            return sb.ToString();
        }

        private void Lines_Square_Outs(DBObjectCollection ents, int j)
        {
            // The same stub on the right, from x = 16 to x = 22.
            Point3d[] points1 = new Point3d[2] {
                new Point3d(length, -6 - j * 4, 0),
                new Point3d(length + 6, -6 - j * 4, 0)};

            Line acLine = new Line(points1[0], points1[1]);

            try
            {
                acLine.Layer = Layer_out + "_Conn";
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
            }
            ents.Add(acLine);
            temps = j + 1;
        }

    }//END of class
}
