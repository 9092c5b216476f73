/*
 * Draws the devices, patch panels and terminal blocks picked by the user into rack drawings that
 * already exist in model space. For each picked block reference it reads name, model, IP, user,
 * power and size attributes, looks up missing dimensions in a per-manufacturer SQLite library
 * file, and finds the target rack view by its RACKNAME/FRAMENAME and RACKVIEW attributes to get
 * the view's extents and unit count. For each chosen view it then builds a new block with a
 * rectangle outline and attributes, and writes a LOCATION string back onto every reference with
 * that device name. The helpers talk through static fields, so the order matters: attrBR, then
 * checkTypeOfDevice, then getBRbyName before DeviceBlock and the insertion-point math, then
 * findLocation. The class also holds licensing helpers that turn a disk serial into Full and Demo
 * codes, keep encrypted text files and registry values, and count demo days.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices.Core;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using System.Xml;
using System.Data.SQLite;
using System.Management;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;
using CreateTerm;
using Error = CreateTerm.ErrorInformation;
using EnterSerial = ChangeFilters.EnterSerial;
using System.Windows;

namespace FillRack
{
    public class FillRack
    {
        List<string> TypeOfSignal = new List<string>();
        /// <summary>
        /// Block references picked in the current command. Besides driving the loop, the count
        /// decides in setLocation whether the LOCATION unit is shifted by Cycle_Change.
        /// </summary>
        List<BlockReference> SelectedBR = new List<BlockReference>();
        /// <summary>
        /// Object ids of the picked references, in selection order. Cleared at the start and at the
        /// end of the command.
        /// </summary>
        List<ObjectId> SelectedBR_ID = new List<ObjectId>();
        /// <summary>
        /// Device names already drawn in this run. A second picked reference with the same name is
        /// skipped rather than drawn twice.
        /// </summary>
        List<string> Sysnames = new List<string>();
        /// <summary>
        /// View codes returned by the form, compared against "F", "S" and "R".
        /// </summary>
        List<string> TypeOfDrawing = new List<string>();

        /// <summary>
        /// Holds the last inserted device reference. It is assigned in SelectBlock where the
        /// earlier local of the same name is no longer in scope.
        /// </summary>
        private static BlockReference br = null;
        /// <summary>
        /// Name of the device being processed, taken by attrBR from the SYSNAME, PATCHNAME or
        /// TERMNAME attribute.
        /// </summary>
        private string Sysname;
        /// <summary>
        /// MODEL attribute text. The first space-separated word is used as the manufacturer and
        /// library file name.
        /// </summary>
        private string FullModel;
        /// <summary>
        /// Rack height in units, read from the rack's SIZE attribute by getBRbyName. Racks of 10 or
        /// more units get different x offsets.
        /// </summary>
        private static double SizeOfRack;
        /// <summary>
        /// Rack name chosen in the form. It is matched against RACKNAME or FRAMENAME on rack view
        /// references.
        /// </summary>
        private static String Rack;
        private static int NumbersOfUnits;
        /// <summary>
        /// Starting unit chosen in the form. It is used in both the vertical offsets and the
        /// LOCATION text.
        /// </summary>
        private static int Unit;
        private static BlockReference BRforLocation;
        /// <summary>
        /// Device dimensions in library units; the drawing uses one tenth of them. Heigth is 44 per
        /// rack unit, so Heigth / 10 / 4.4 gives units: 88 gives 8.8, which gives 2.
        /// </summary>
        private static double Width;
        private static double Heigth;
        private static double Depth;
        /// <summary>
        /// Geometric extents of the rack view reference found by the last getBRbyName call. Every
        /// insertion point and outline is placed relative to them.
        /// </summary>
        private static double MinX, MinY, MaxX, MaxY;
        /// <summary>
        /// Rack units already filled by devices drawn earlier in this run. Each drawn device adds
        /// its own height in units, so the next device is stacked below it.
        /// </summary>
        private static double Cycle_Change;
        private static double Cycle_temp;
        /// <summary>
        /// Values copied from the picked reference's attributes. They are written into the new
        /// block's IP, USER and POWER attributes.
        /// </summary>
        private static string Ip_Address;
        private static string User;
        private static string Power;

        /// <summary>
        /// Command entry point. It ensures the three layers exist, collects the picked block
        /// references, asks the form for rack, unit and views, then draws each device once per
        /// view.
        /// </summary>
        [CommandMethod("FillRack")]
        public void SelectBlock()
        {
            // Ids from an earlier run are dropped so only this selection is processed.
            SelectedBR_ID.Clear();

            // The layers used for the drawn outlines, the property attributes and the name
            // attributes.
            List<string> Layer = new List<string>();
            Layer.Add("RackDeviceBorder");
            Layer.Add("RackDeviceProperties");
            Layer.Add("RackDeviceSysname");

            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Editor ed = doc.Editor;

            for (int i = 0; i < Layer.Count(); i++)
            {
                //create layer if not exist
                using (Autodesk.AutoCAD.ApplicationServices.DocumentLock docLock = doc.LockDocument())
                {
                    // Each layer gets its own transaction. Commit is only reached when a layer is
                    // added; if the layer already exists, the transaction is disposed with nothing
                    // changed.
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                        if (!lt.Has(Layer.ElementAt(i)))
                        {
                            LayerTableRecord ltr = new LayerTableRecord();
                            ltr.Name = Layer.ElementAt(i);

                            lt.UpgradeOpen();
                            ObjectId ltId = lt.Add(ltr);
                            tr.AddNewlyCreatedDBObject(ltr, true);
                            tr.Commit();
                        }
                    }
                }
            }


            //selecting block menu
            Autodesk.AutoCAD.ApplicationServices.Document docm = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database dbm = docm.Database;
            Transaction tr2 = dbm.TransactionManager.StartTransaction();

            using (tr2)
            {
                BlockReference br;

                // Any prompt result other than OK leaves both selection lists empty, and the loop
                // below then does nothing.
                PromptSelectionResult psr = docm.Editor.GetSelection();
                if (psr.Status == PromptStatus.OK)
                {
                    SelectionSet sSet = psr.Value;

                    foreach (SelectedObject selectedObject in sSet)
                    {
                        if (selectedObject != null)
                        {
                            Entity entity = tr2.GetObject(selectedObject.ObjectId, OpenMode.ForRead) as Entity;

                            if (entity != null)
                            {
                                // The cast throws for entities that are not block references. The
                                // exception is swallowed, so only block references reach the
                                // lists.
                                try
                                {
                                    br = (BlockReference)entity;
                                    SelectedBR_ID.Add(br.ObjectId);
                                    SelectedBR.Add(br);
                                }
                                catch (System.Exception)
                                { }
                            }
                        }
                    }
                }

                // The selection was only read, and the references stay in the lists after commit.
                // They are later reopened by id in fresh transactions.
                tr2.Commit();
            }
        

            // The form supplies the rack name, starting unit and checked views. Anything but OK
            // ends the command before any drawing is changed.
            FillRackForm f = new FillRackForm();
            f.ShowDialog();

            if (f.DialogResult != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            Rack = f.getSelectedRack();
            Unit = f.getSelectedUnit();
            TypeOfDrawing = f.getChecked();
            // Stacking starts at zero for every run, so the first device sits at the chosen unit.
            Cycle_Change = 0;
            Cycle_temp = Cycle_Change;

            // View codes are joined in the order the form returns them, e.g. "S" then "R" gives
            // "SR". Only the exact values "SR" and "R" switch the side and rear geometry to the
            // right-hand anchoring.
            string Sum = "";
            for (int i = 0; i < TypeOfDrawing.Count(); i++)
            {
                Sum += TypeOfDrawing.ElementAt(i);
            }


            for (int j = 0; j < SelectedBR_ID.Count(); j++)
            {
                // attrBR fills Sysname and the other static fields. It must run before the
                // duplicate check, which compares Sysname.
                attrBR(SelectedBR_ID.ElementAt(j));
                if (Sysnames.Contains(Sysname)) continue;

                Cycle_temp = (Cycle_Change - Cycle_temp);
                // Besides returning the kind, this sets Heigth, Width and Depth for patches and
                // terms, plus User and Power. A device gets its sizes from the library below
                // instead.
                string TypeOfDevice = checkTypeOfDevice(SelectedBR_ID.ElementAt(j));
                double y = 0;

                if (TypeOfDevice.Equals("Device"))
                {
                    // The first word is the manufacturer and the remaining words, rejoined with
                    // single spaces, are the model. "ABC X 200" gives "ABC" and "X 200".
                    string[] list = FullModel.Split(' ');
                    string Manufacturer = list[0];
                    string Model = "";
                    for (int i = 1; i < list.Count(); i++)
                    {
                        Model += list[i];
                        if (i != list.Count() - 1) Model += " ";
                    }

                    // The three sizes are joined with '?' so that one scalar result carries them
                    // all, e.g. "440?88?300".
                    string Command = "SELECT Width || '?' || Height || '?' || Depth from Full_Table WHERE Manufacturer = @Manufacturer AND Model = @Model AND User = @User";
                    // The manufacturer also names the library file that getInfoSQLite opens. A
                    // null User is sent as an empty string.
                    string inf = getInfoSQLite(Manufacturer, Command,
                        new SQLiteParameter("@Manufacturer", Manufacturer),
                        new SQLiteParameter("@Model", Model),
                        new SQLiteParameter("@User", User ?? ""));
                    // An empty result means the file or the row was not found. The device is
                    // reported and skipped, and its name is not added to Sysnames.
                    if (inf.Equals(""))
                    {
                        Error error = new Error(Sysname + " - " + FullModel + " is not in the library");
                        error.ShowDialog();
                        continue;
                    }
                    string[] list1 = inf.Split('?');

                    // XmlConvert parses with '.' as the decimal separator whatever the culture.
                    // "440?88?300" gives Width 440, Heigth 88 and Depth 300.
                    Width = XmlConvert.ToDouble(list1[0]);
                    Heigth = XmlConvert.ToDouble(list1[1]);
                    Depth = XmlConvert.ToDouble(list1[2]);

                }

                // HeigthC is the drawn height, and HeigthC / 4.4 is the height in rack units.
                // WidthC keeps the front width because the side view replaces Width with Depth.
                double HeigthC = Heigth / 10;
                double WidthC = Width;
                // Erases earlier drawn references carrying this name and a RACK attribute, so
                // running the command again replaces a device's drawing instead of adding another.
                RemoveBRbyName(Sysname);
                string FrontSide = "";


                // One new block is built per checked view. Each pass looks up that view's rack
                // extents first.
                for (int i = 0; i < TypeOfDrawing.Count(); i++)
                {
                    Point3d insertionPoint = new Point3d(0.0000, 0.0000, 0.0000);
                    bool AutomatedScale = true;

                    // Front view: getBRbyName loads the FRONT extents and SizeOfRack. The vertical
                    // offset is measured down from the top of the rack.
                    if (TypeOfDrawing.ElementAt(i).Equals("F"))
                    {
                        Width = WidthC;
                        FrontSide = "FRONT";
                        getBRbyName(Rack, "FRONT");
                        // Example: SizeOfRack 42, Unit 10 and HeigthC 8.8 give 42 - 10 - 2 + 1 =
                        // 31, so y = -136.4.
                        y = -(SizeOfRack - Unit - HeigthC / 4.4 + 1) * 4.4;

                        // Racks of 10 or more units shift the text 3.5539 to the right. The x is
                        // the middle of the outline, which starts at MinX and is Width / 10 wide.
                        if (SizeOfRack >= 10)
                            insertionPoint = new Point3d((MinX + MinX + Width / 10) / 2 + 3.5539, (MaxY - 6.51430 - (HeigthC / 4.4 - 0.5 * HeigthC / 4.4 + 0.28409090909090906 - Cycle_Change) * 4.4 + y), 0);
                        else
                            insertionPoint = new Point3d((MinX + MinX + Width / 10) / 2, (MaxY - 6.51430 - (HeigthC / 4.4 - 0.5 * HeigthC / 4.4 + 0.28409090909090906 - Cycle_Change) * 4.4 + y), 0);

                        // The flag is passed on to AttributeAdd for the name attribute only; the
                        // property attributes below always get true.
                        AutomatedScale = false;
                    }
                   
                    // Rear is only positioned when the joined codes are exactly "SR" or "R". For
                    // any other combination, only the side view gets a position here.
                    if ((Sum.Equals("SR") || Sum.Equals("R")))
                    {
                        if (TypeOfDrawing.ElementAt(i).Equals("S"))
                        {
                            FrontSide = "SIDE";
                            getBRbyName(Rack, "SIDE");
                            Width = Depth;
                            // The side view shows depth as its width. Its offset uses only the
                            // starting unit, with no height term.
                            y = -(SizeOfRack - Unit) * 4.4;

                            if (SizeOfRack >= 10)
                                insertionPoint = new Point3d(MaxX + 6 - 1.5539, (MaxY - 6.51430 - 3.2 + y), 0);
                            else
                                insertionPoint = new Point3d(MaxX + 6, (MaxY - 6.51430 - 3.2 + y), 0);
                            AutomatedScale = true;
                        }
                        if (TypeOfDrawing.ElementAt(i).Equals("R"))
                        {
                            Width = WidthC;
                            FrontSide = "REAR";
                            getBRbyName(Rack, "REAR");
                            y = -(SizeOfRack - Unit - HeigthC / 4.4 + 1) * 4.4;
                            // Rear text is centred on an outline that ends at MaxX and extends
                            // Width / 10 to the left, plus 2 for larger racks.
                            if (SizeOfRack >= 10)
                                insertionPoint = new Point3d((MaxX + MaxX - Width / 10) / 2 + 2, (MaxY - 6.51430 - (HeigthC / 4.4 - 0.5 * HeigthC / 4.4 + 0.28409090909090906 - Cycle_Change) * 4.4 + y), 0);
                            else
                                insertionPoint = new Point3d((MaxX + MaxX - Width / 10) / 2, (MaxY - 6.51430 - (HeigthC / 4.4 - 0.5 * HeigthC / 4.4 + 0.28409090909090906 - Cycle_Change) * 4.4 + y), 0);
                            AutomatedScale = false;
                        }
                    }
                    else
                    {
                        if (TypeOfDrawing.ElementAt(i).Equals("S"))
                        {
                            FrontSide = "SIDE";
                            getBRbyName(Rack, "SIDE");
                            Width = Depth;
                            y = -(SizeOfRack - Unit) * 4.4;
                            if (SizeOfRack >= 10)
                                insertionPoint = new Point3d(MaxX + 6 - 1.5539, (MaxY - 6.51430 - 3.2 + y), 0);
                            else
                                insertionPoint = new Point3d(MaxX + 6, (MaxY - 6.51430 - 3.2 + y), 0);
                            AutomatedScale = true;
                        }
                    }



                    // The block name starts as Sysname_1 and its trailing number is raised until
                    // the cleaned name is free. With "SW1_1" and "SW1_2" taken, the result is
                    // "SW1_3".
                    string uniqueName = Sysname + "_1";
                    using (Transaction trans2 = db.TransactionManager.StartTransaction())
                    {
                        BlockTable bt = trans2.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                        string Temp = "";
                        do
                        {
                            // Names are compared after RemoveSpecialCharacters, so "SW-1_1" is
                            // checked as "SW1_1".
                            if (bt.Has(RemoveSpecialCharacters(uniqueName)))
                            {
                                string[] SignalName_undersocer = uniqueName.Split('_');
                                // Only the part after the last underscore is parsed. It is always
                                // the counter added here, even when Sysname itself contains
                                // underscores.
                                int SignalNumber_undersocer = Convert.ToInt32(SignalName_undersocer[SignalName_undersocer.Count() - 1]);
                                SignalNumber_undersocer += 1;
                                uniqueName = uniqueName.Substring(0, uniqueName.LastIndexOf('_')) + "_" + SignalNumber_undersocer;
                                Temp = uniqueName;
                            }
                            else Temp = uniqueName;
                        }
                        while (bt.Has(RemoveSpecialCharacters(uniqueName)));
                        BlockTableRecord btr = new BlockTableRecord();
                        btr.Name = RemoveSpecialCharacters(Temp);
                        bt.UpgradeOpen();
                        Autodesk.AutoCAD.ApplicationServices.Core.Application.UpdateScreen();
                        ObjectId btrId = bt.Add(btr);
                        trans2.AddNewlyCreatedDBObject(btr, true);
                        // The outline is built from the current Width, Heigth, extents and
                        // Cycle_Change. Sum selects the anchor edge, so this call must follow the
                        // view lookup above.
                        DBObjectCollection tempDevices = DeviceBlock(Unit, Sum);


                        // The outline lines become the content of the new block definition.
                        foreach (Entity ent in tempDevices)
                        {
                            btr.AppendEntity(ent);
                            trans2.AddNewlyCreatedDBObject(ent, true);
                        }


                        // Add the new block reference to the modelspace and the transaction

                        BlockTableRecord device = (BlockTableRecord)trans2.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

                        // The reference goes in at the origin because DeviceBlock already computed
                        // the line coordinates in world position.
                        br = new BlockReference(Point3d.Origin, btrId);
                        device.AppendEntity(br);
                        trans2.AddNewlyCreatedDBObject(br, true);
                        br.BlockUnit = UnitsValue.Millimeters;


                        // Device names use 2.5 text, or 1.8 when the device is under 120 wide. All
                        // other attributes use 2.5.
                        double Height = 2.5;
                        if (TypeOfDevice.Equals("Device"))
                        {
                            if (Width < 120) Height = 1.8;
                            AttributeAdd atr1 = new AttributeAdd(new AttributeDefinition(), Height, "SYSNAME", Sysname, "RackDeviceSysname", insertionPoint, AutomatedScale, btr, trans2, br);
                        }

                        if (TypeOfDevice.Equals("Patch"))
                        {
                            //RackDeviceSysname attributes
                            AttributeAdd atr1 = new AttributeAdd(new AttributeDefinition(), 2.5, "PATCHNAME", Sysname, "RackDeviceSysname", insertionPoint, AutomatedScale, btr, trans2, br);
                            //RackDeviceProperties attributes
                            AttributeAdd atr4 = new AttributeAdd(new AttributeDefinition(), 2.5, "LOCATION", "", "RackDeviceProperties", insertionPoint, true, btr, trans2, br);

                        }

                        if (TypeOfDevice.Equals("Term"))
                        {
                            //RackDeviceSysname attributes
                            AttributeAdd atr1 = new AttributeAdd(new AttributeDefinition(), 2.5, "TERMNAME", Sysname, "RackDeviceSysname", insertionPoint, AutomatedScale, btr, trans2, br);
                            //RackDeviceProperties attributes
                            AttributeAdd atr4 = new AttributeAdd(new AttributeDefinition(), 2.5, "LOCATION", "", "RackDeviceProperties", insertionPoint, true, btr, trans2, br);

                        }
                        // The attribute tags written here are the ones attrBR, checkTypeOfDevice
                        // and RemoveBRbyName read back, so a drawn block can be picked again.
                        if (TypeOfDevice.Equals("Device"))
                        {
                            //RackDeviceProperties attributes
                            AttributeAdd atr2 = new AttributeAdd(new AttributeDefinition(), 2.5, "MODEL", FullModel, "RackDeviceProperties", insertionPoint, true, btr, trans2, br);
                            AttributeAdd atr4 = new AttributeAdd(new AttributeDefinition(), 2.5, "LOCATION", "", "RackDeviceProperties", insertionPoint, true, btr, trans2, br);
                            AttributeAdd atr5 = new AttributeAdd(new AttributeDefinition(), 2.5, "RACK", "", "RackDeviceProperties", insertionPoint, true, btr, trans2, br);
                            AttributeAdd atr6 = new AttributeAdd(new AttributeDefinition(), 2.5, "IP", Ip_Address, "RackDeviceProperties", insertionPoint, true, btr, trans2, br);
                            AttributeAdd atr7 = new AttributeAdd(new AttributeDefinition(), 2.5, "USER", User, "RackDeviceProperties", insertionPoint, true, btr, trans2, br);
                            AttributeAdd atr9 = new AttributeAdd(new AttributeDefinition(), 2.5, "POWER", Power, "RackDeviceProperties", insertionPoint, true, btr, trans2, br);
                        }
                        if (TypeOfDevice.Equals("Patch"))
                        {
                            AttributeAdd atr5 = new AttributeAdd(new AttributeDefinition(), 2.5, "RACK", "", "RackDeviceProperties", insertionPoint, true, btr, trans2, br);
                            // Width is written with the current culture's number format.
                            AttributeAdd atr8 = new AttributeAdd(new AttributeDefinition(), 2.5, "PATCHWIDTH", Width.ToString(), "RackDeviceProperties", insertionPoint, true, btr, trans2, br);
                            // Heigth is divided by 44 so the value round-trips: checkTypeOfDevice
                            // multiplies PATCHHEIGHT by 44 on read, so 88 is written back as 2.
                            AttributeAdd atr7 = new AttributeAdd(new AttributeDefinition(), 2.5, "PATCHHEIGHT", (Heigth / 44).ToString(), "RackDeviceProperties", insertionPoint, true, btr, trans2, br);
                            AttributeAdd atr9 = new AttributeAdd(new AttributeDefinition(), 2.5, "POWER", Power, "RackDeviceProperties", insertionPoint, true, btr, trans2, br);
                        }
                        if (TypeOfDevice.Equals("Term"))
                        {
                            AttributeAdd atr5 = new AttributeAdd(new AttributeDefinition(), 2.5, "RACK", "", "RackDeviceProperties", insertionPoint, true, btr, trans2, br);
                            AttributeAdd atr8 = new AttributeAdd(new AttributeDefinition(), 2.5, "TERMWIDTH", Width.ToString(), "RackDeviceProperties", insertionPoint, true, btr, trans2, br);
                            AttributeAdd atr7 = new AttributeAdd(new AttributeDefinition(), 2.5, "TERMHEIGHT", (Heigth / 44).ToString(), "RackDeviceProperties", insertionPoint, true, btr, trans2, br);
                            AttributeAdd atr9 = new AttributeAdd(new AttributeDefinition(), 2.5, "POWER", Power, "RackDeviceProperties", insertionPoint, true, btr, trans2, br);
                        }

                        // The commit must come before findLocation, which searches the database in
                        // a new transaction for references with this name.
                        trans2.Commit();
                    }

                    // Writes the LOCATION text on every reference named Sysname, including the one
                    // just inserted.
                    findLocation(Sysname, FrontSide);
                    

                }
                // This advances the stack only after all views are drawn, so every view of one
                // device shares the same offset. Example: 8.8 / 4.4 adds 2 units.
                Cycle_Change += HeigthC / 4.4;
                Sysnames.Add(Sysname);
            }

            // The lists are emptied so that the next command run starts with no names or
            // selections.
            PurgeList(Sysnames);
            PurgeList(SelectedBR);
            PurgeList(SelectedBR_ID);
            Cycle_Change = 0;
            Cycle_temp = 0;
        }
        /// <summary>
        /// Opens the library file named after the manufacturer as an SQLite database and returns
        /// the first column of the first row as a string. It returns "" when there is no row or no
        /// file.
        /// </summary>
        private string getInfoSQLite(string Database, string commandText, params SQLiteParameter[] parameters)
        {
            string result;
            // GetFullPath resolves any ".." parts. A name that ends up outside the library folder,
            // such as "..\x", fails the prefix test and throws ArgumentException.
            string libraryFolder = Path.GetFullPath(@"C:\Users\Public\SharedLibrary\");
            string dataSource = Path.GetFullPath(Path.Combine(libraryFolder, Database + ".xml"));
            if (!dataSource.StartsWith(libraryFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid library name: " + Database);
            }
            // A missing file returns the same empty string as a missing row, and SelectBlock
            // handles both as not in the library.
            if (!File.Exists(dataSource)) return "";
            SQLiteConnectionStringBuilder connectionString = new SQLiteConnectionStringBuilder();
            connectionString.DataSource = dataSource;
            connectionString.Version = 3;
            using (SQLiteConnection connection = new SQLiteConnection(connectionString.ToString()))
            {
                connection.Open();
                using (SQLiteCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = commandText;
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.Parameters.AddRange(parameters);
                    // Convert.ToString turns a null scalar into an empty string.
                    result = Convert.ToString(cmd.ExecuteScalar());
                    cmd.ExecuteNonQuery();
                }
                connection.Close();
            }
            return result;
        }
        /// <summary>
        /// Copies the name, MODEL, IP and USER attributes of one reference into the static fields.
        /// Where a tag appears more than once, the last one wins. Tags not found leave whatever an
        /// earlier call set.
        /// </summary>
        private void attrBR(ObjectId br_ObId)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockReference br = (BlockReference)tr.GetObject(br_ObId, OpenMode.ForRead);

                AttributeCollection attRef = br.AttributeCollection;
                foreach (ObjectId attObjId in attRef)
                {
                    // ObjectId.GetObject opens through the top transaction, which here is the one
                    // started above.
                    AttributeReference attTest = (AttributeReference)attObjId.GetObject(OpenMode.ForRead);


                    if (attTest.Tag.Equals("SYSNAME") || attTest.Tag.Equals("PATCHNAME") || attTest.Tag.Equals("TERMNAME"))
                    {
                        Sysname = attTest.TextString;
                    }
                    if (attTest.Tag.Equals("MODEL"))
                    {
                        FullModel = attTest.TextString;
                    }
                    if (attTest.Tag.Equals("IP"))
                    {
                        Ip_Address = attTest.TextString;
                    }
                    if (attTest.Tag.Equals("USER"))
                    {
                        User = attTest.TextString;
                    }
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Scans every block reference in every block table record for a rack whose RACKNAME or
        /// FRAMENAME equals BlockName. It stores SizeOfRack, and the extents of the reference whose
        /// RACKVIEW equals View.
        /// </summary>
        private void getBRbyName(String BlockName, String View)
        {
            // The flags are set by a name match and read by later attributes of the same
            // reference. So SIZE and RACKVIEW only count when they come after the name tag in
            // attribute order.
            int isRightRack = 0;
            int isRightView = 0;
            int isWidth = 0;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            HostApplicationServices hs = HostApplicationServices.Current;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Retrieve the Block table from the current database
                BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                // Loop through all the block definitions, process
                // anonymous ones which can represent many insertions
                foreach (ObjectId btrId in bt)
                {
                    BlockTableRecord btr =
                        tr.GetObject(btrId, OpenMode.ForRead) as
                        BlockTableRecord;

                    // Process the dynamic block reference definitions...

                    // Have to loop through each entity as they're not
                    // easy to get to via an index or ObjectIds
                    foreach (ObjectId id in btr)
                    {
                        DBObject obj = tr.GetObject(id, OpenMode.ForRead);

                        if (obj is BlockReference)
                        {
                            try
                            {
                                BlockReference br = (BlockReference)obj;
                                ObjectId brObjId = br.ObjectId;
                                AttributeCollection attRef = br.AttributeCollection;

                                foreach (ObjectId attObjId in attRef)
                                {
                                    AttributeReference attTest = (AttributeReference)tr.GetObject(attObjId, OpenMode.ForRead);
                                    if (attTest.Tag.Equals("RACKNAME") || attTest.Tag.Equals("FRAMENAME"))
                                    {
                                        if (attTest.TextString.Equals(BlockName))
                                        {
                                            isRightRack++;
                                            isRightView++;
                                        }
                                    }
                                    if (attTest.Tag.Equals("SIZE") && isRightRack > 0)
                                    {
                                        // Parsed with the current culture. If several matching
                                        // racks exist, the last one scanned wins.
                                        SizeOfRack = Convert.ToDouble(attTest.TextString);
                                        isRightRack = 0;
                                    }
                                    if (attTest.Tag.Equals("RACKVIEW"))
                                    {
                                        if (attTest.TextString.Equals(View) && isRightView > 0)
                                        {

                                            // These extents anchor every insertion point and
                                            // outline drawn for this view.
                                            MinX = br.GeometricExtents.MinPoint.X;
                                            MinY = br.GeometricExtents.MinPoint.Y;
                                            MaxX = br.GeometricExtents.MaxPoint.X;
                                            MaxY = br.GeometricExtents.MaxPoint.Y;
                                            isRightView = 0;
                                        }
                                    }
                                }
                                // The flags are reset per reference, so a name found on one
                                // reference never unlocks SIZE or RACKVIEW on another.
                                isRightRack = 0;
                                isRightView = 0;
                                isWidth = 0;
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception ex)
                            {

                            }
                        }
                    }
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Returns "Device", "Patch" or "Term" from the name tag present, or "" when none is found.
        /// For an empty result, SelectBlock adds no attributes to the new block.
        /// </summary>
        private String checkTypeOfDevice(ObjectId br_ObId)
        {
            string TypeOfDevice = "";
            int isDevice = 0;
            int isPatch = 0;

            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            HostApplicationServices hs = HostApplicationServices.Current;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockReference br = (BlockReference)tr.GetObject(br_ObId, OpenMode.ForRead);
                AttributeCollection attRef = br.AttributeCollection;

                foreach (ObjectId attObjId in attRef)
                {
                    AttributeReference attTest = (AttributeReference)tr.GetObject(attObjId, OpenMode.ForRead);
                    if (attTest.Tag.Equals("SYSNAME"))
                    {
                        TypeOfDevice = "Device";
                    }
                    if (attTest.Tag.Equals("PATCHNAME"))
                    {
                        TypeOfDevice = "Patch";
                        isDevice++;
                    }
                    if (attTest.Tag.Equals("PATCHHEIGHT"))
                    {
                        // Heights are stored as units and converted to library units at 44 each,
                        // so 2 gives 88. Patches and terms also get a fixed depth of 80.
                        Heigth = Convert.ToDouble(attTest.TextString) * 44;
                        isDevice++;
                    }
                    if (attTest.Tag.Equals("PATCHWIDTH"))
                    {
                        Width = Convert.ToDouble(attTest.TextString);
                        Depth = 80;
                    }
                    if (attTest.Tag.Equals("TERMNAME"))
                    {
                        TypeOfDevice = "Term";
                        isPatch++;
                    }
                    if (attTest.Tag.Equals("TERMHEIGHT"))
                    {
                        Heigth = Convert.ToDouble(attTest.TextString) * 44;
                        isDevice++;
                    }
                    if (attTest.Tag.Equals("TERMWIDTH"))
                    {
                        Width = Convert.ToDouble(attTest.TextString);
                        Depth = 80;
                    }
                    // USER and POWER are taken for every kind. A device then uses User in its
                    // library query.
                    if (attTest.Tag.Equals("USER"))
                    {
                        User = attTest.TextString;
                    }
                    if (attTest.Tag.Equals("POWER"))
                    {
                        Power = attTest.TextString;
                    }

                }
                isPatch = 0;
                isDevice = 0;
                tr.Commit();
            }
            return TypeOfDevice;
        }


        /// <summary>
        /// Erases every reference in the drawing whose name tag equals BlockName and that has a
        /// RACK attribute later in its attribute order. Both the block table and each record are
        /// opened for write.
        /// </summary>
        private void RemoveBRbyName(String BlockName)
        {
            int isRightRack = 0;
            int isRackView = 0;
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            HostApplicationServices hs = HostApplicationServices.Current;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Retrieve the Block table from the current database
                BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                // Loop through all the block definitions, process
                // anonymous ones which can represent many insertions
                foreach (ObjectId btrId in bt)
                {
                    BlockTableRecord btr = tr.GetObject(btrId, OpenMode.ForWrite) as BlockTableRecord;

                    // Process the dynamic block reference definitions...

                    // Have to loop through each entity as they're not
                    // easy to get to via an index or ObjectIds
                    foreach (ObjectId id in btr)
                    {
                        DBObject obj = tr.GetObject(id, OpenMode.ForRead);

                        if (obj is BlockReference)
                        {
                            try
                            {
                                BlockReference br = (BlockReference)obj;
                                ObjectId brObjId = br.ObjectId;
                                AttributeCollection attRef = br.AttributeCollection;

                                foreach (ObjectId attObjId in attRef)
                                {
                                    AttributeReference attTest = (AttributeReference)tr.GetObject(attObjId, OpenMode.ForRead);


                                    // A match only arms the flag. The erase happens when a RACK
                                    // tag follows, which the blocks drawn by SelectBlock carry.
                                    if (attTest.Tag.Equals("SYSNAME") || attTest.Tag.Equals("PATCHNAME") || attTest.Tag.Equals("TERMNAME"))
                                    {
                                        if (attTest.TextString.Equals(BlockName))
                                        {
                                            isRightRack++;
                                        }
                                    }
                                    if (attTest.Tag.Equals("RACK") && isRightRack > 0)
                                    {
                                        br.UpgradeOpen();
                                        br.Erase();
                                        isRightRack = 0;
                                    }
                                }
                                isRightRack = 0;
                                isRackView = 0;
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception ex)
                            {

                            }
                        }
                    }
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Empties the list in place, so the field keeps the same list object.
        /// </summary>
        private void PurgeList(List<string> list)
        {
            list.RemoveRange(0, list.Count());
        }
        private void PurgeList(List<BlockReference> list)
        {
            list.RemoveRange(0, list.Count());
        }
        private void PurgeList(List<ObjectId> list)
        {
            list.RemoveRange(0, list.Count());
        }

        /// <summary>
        /// Returns four lines forming a Width / 10 by Heigth / 10 rectangle on the RackDeviceBorder
        /// layer, placed inside the current rack view.
        /// </summary>
        private DBObjectCollection DeviceBlock(int units, string Sum)
        {
            double a = 0.0454;
            // Stacked devices move down by Cycle_Change units of 4.4 each. Example: SizeOfRack 42,
            // units 10 and Cycle_Change 2 give -(42 - 10 - 2) * 4.4 = -132.
            double offsetY = -(SizeOfRack - units - Cycle_Change) * 4.4;
            DBObjectCollection col = new DBObjectCollection();
            double offsetX;
            // Racks under 10 units shift the outline 1.5539 to the left.
            if (SizeOfRack >= 10) offsetX = 0;
            else offsetX = -1.5539;
            // For "SR" or "R", the outline's right edge sits on MaxX and extends left. This
            // applies to the side pass too, where Width holds Depth.
            if (Sum.Equals("SR") || Sum.Equals("R"))
            {
                // The bottom edge sits at MaxY - 6.5143 - 4.4 + offsetY - a, and the top edge is
                // Heigth / 10 higher. Example: Heigth 88 gives an 8.8-high box.
                Line line1 = new Line(new Point3d(MaxX + offsetX, MaxY - 6.5143 - 4.4 + offsetY - a, 0), new Point3d(MaxX - Width / 10 + offsetX, MaxY - 6.5143 - 4.4 + offsetY - a, 0));
                line1.Layer = "RackDeviceBorder";
                col.Add(line1);
                Line line2 = new Line(new Point3d(MaxX + offsetX, MaxY - 6.5143 - 4.4 + Heigth / 10 + offsetY - a, 0), new Point3d(MaxX - Width / 10 + offsetX, MaxY - 6.5143 - 4.4 + Heigth / 10 + offsetY - a, 0));
                line2.Layer = "RackDeviceBorder";
                col.Add(line2);
                Line line3 = new Line(new Point3d(MaxX + offsetX, MaxY - 6.5143 - 4.4 + offsetY - a, 0), new Point3d(MaxX + offsetX, MaxY - 6.5143 - 4.4 + Heigth / 10 + offsetY - a, 0));
                line3.Layer = "RackDeviceBorder";
                col.Add(line3);
                Line line4 = new Line(new Point3d(MaxX - Width / 10 + offsetX, MaxY - 6.5143 - 4.4 + offsetY - a, 0), new Point3d(MaxX - Width / 10 + offsetX, MaxY - 6.5143 - 4.4 + Heigth / 10 + offsetY - a, 0));
                line4.Layer = "RackDeviceBorder";
                col.Add(line4);
                return col;
            }
            else
            {
                // Otherwise the left edge sits at MinX + 5.1078 and the outline extends Width / 10
                // to the right. Example: Width 440 gives 44.
                Line line1 = new Line(new Point3d(MinX + 5.1078 + offsetX, MaxY - 6.5143 - 4.4 + offsetY - a, 0), new Point3d(MinX + Width / 10 + 5.1078 + offsetX, MaxY - 6.5143 - 4.4 + offsetY - a, 0));
                line1.Layer = "RackDeviceBorder";
                col.Add(line1);
                Line line2 = new Line(new Point3d(MinX + 5.1078 + offsetX, MaxY - 6.5143 - 4.4 + Heigth / 10 + offsetY - a, 0), new Point3d(MinX + Width / 10 + 5.1078 + offsetX, MaxY - 6.5143 - 4.4 + Heigth / 10 + offsetY - a, 0));
                line2.Layer = "RackDeviceBorder";
                col.Add(line2);
                Line line3 = new Line(new Point3d(MinX + 5.1078 + offsetX, MaxY - 6.5143 - 4.4 + offsetY - a, 0), new Point3d(MinX + 5.1078 + offsetX, MaxY - 6.5143 - 4.4 + Heigth / 10 + offsetY - a, 0));
                line3.Layer = "RackDeviceBorder";
                col.Add(line3);
                Line line4 = new Line(new Point3d(MinX + Width / 10 + 5.1078 + offsetX, MaxY - 6.5143 - 4.4 + offsetY - a, 0), new Point3d(MinX + Width / 10 + 5.1078 + offsetX, MaxY - 6.5143 - 4.4 + Heigth / 10 + offsetY - a, 0));
                line4.Layer = "RackDeviceBorder";
                col.Add(line4);
                return col;
            }
        }

        /// <summary>
        /// Finds every block reference whose name tag equals BlockName and passes each to
        /// setLocation with the chosen rack, unit and view. The writes share this transaction and
        /// are committed at its end.
        /// </summary>
        private void findLocation(String BlockName, String View)
        {
            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            HostApplicationServices hs = HostApplicationServices.Current;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Retrieve the Block table from the current database
                BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                // Loop through all the block definitions, process
                // anonymous ones which can represent many insertions
                foreach (ObjectId btrId in bt)
                {
                    BlockTableRecord btr =
                        tr.GetObject(btrId, OpenMode.ForRead) as
                        BlockTableRecord;

                    // Process the dynamic block reference definitions...

                    // Have to loop through each entity as they're not
                    // easy to get to via an index or ObjectIds
                    foreach (ObjectId id in btr)
                    {
                        DBObject obj = tr.GetObject(id, OpenMode.ForRead);

                        if (obj is BlockReference)
                        {
                            try
                            {
                                BlockReference br = (BlockReference)obj;
                                ObjectId brObjId = br.ObjectId;
                                AttributeCollection attRef = br.AttributeCollection;

                                foreach (ObjectId attObjId in attRef)
                                {
                                    AttributeReference attTest = (AttributeReference)tr.GetObject(attObjId, OpenMode.ForRead);
                                    if (attTest.Tag.Equals("SYSNAME") || attTest.Tag.Equals("PATCHNAME") || attTest.Tag.Equals("TERMNAME"))
                                    {
                                        if (attTest.TextString.Equals(BlockName))
                                        {
                                            // Every match is updated, not only the newest
                                            // insertion. So a later view pass can overwrite
                                            // LOCATION text written by an earlier one.
                                            BRforLocation = br;
                                            setLocation(BRforLocation, tr, Rack, Unit.ToString(), View);
                                        }
                                    }
                                }
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception ex)
                            {

                            }
                        }
                    }
                }
                tr.Commit();
            }
        }
        /// <summary>
        /// Writes "rack, Unit n, VIEW" into LOCATION. The SIDE view is skipped, so the front or
        /// rear text stays.
        /// </summary>
        private void setLocation(BlockReference BRforLocation, Transaction trans, String RackName, String Unit, String View)
        {
            AttributeCollection attRef = BRforLocation.AttributeCollection;
            foreach (ObjectId attObjId in attRef)
            {
                AttributeReference attTest = (AttributeReference)trans.GetObject(attObjId, OpenMode.ForWrite);
                // With several picked references, the unit is shifted by the stack offset, which
                // does not yet include the current device. Example: Rack "R1", Unit "10" and
                // Cycle_Change 2 give "R1, Unit 12, FRONT".
                if (attTest.Tag.Equals("LOCATION") && SelectedBR.Count() > 1)
                {
                    if (!View.Equals("SIDE"))
                    {
                        attTest.TextString = RackName + ", Unit " + (Cycle_Change + Convert.ToInt16(Unit)).ToString() + ", " + View;
                    }

                }
                // With a single picked reference, the unit string from the form is used as is.
                if (attTest.Tag.Equals("LOCATION") && SelectedBR.Count() == 1)
                {
                    if (!View.Equals("SIDE"))
                    {
                        attTest.TextString = RackName + ", Unit " + Unit + ", " + View;
                    }
                }

            }
        }

        /// <summary>
        /// Keeps only ASCII letters, digits, '.' and '_' and drops everything else. "SW-01 A" gives
        /// "SW01A", and a name with none of these gives "".
        /// </summary>
        public static String RemoveSpecialCharacters(String str)
        {
            StringBuilder sb = new StringBuilder();
            char c;

            for (int i = 0; i < str.Length; i++)
            {
                c = str[i];
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_')
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Creates the hidden encrypted file holding today's day of year, such as "45", only when
        /// the file is absent. An existing file is never rewritten.
        /// </summary>
        private void checkDate()
        {

            if (!File.Exists(@"C:\Users\Public\SharedLibrary\second.dbt"))
            {
                FileStream fileStream = new FileStream(@"C:\Users\Public\SharedLibrary\second.dbt", FileMode.OpenOrCreate, FileAccess.Write);

                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
                DES.Key = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");
                DES.IV = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");

                CryptoStream cryptoStream = new CryptoStream(fileStream, DES.CreateEncryptor(), CryptoStreamMode.Write);
                byte[] tmp = ASCIIEncoding.ASCII.GetBytes(DateTime.Now.DayOfYear.ToString());
                cryptoStream.Write(tmp, 0, tmp.Length);

                cryptoStream.Close();
                fileStream.Close();
                //after file written we hide it 
                File.SetAttributes(@"C:\Users\Public\SharedLibrary\second.dbt", FileAttributes.Hidden);
            }

        }
        /// <summary>
        /// Queries the disk drives through WMI, takes the first physical media serial ("None" if
        /// null), and returns it through ChangeSerialCode. It returns "" when no physical media
        /// entry exists.
        /// </summary>
        private string getSerialNumber()
        {
            string SerialNumber = "";
            string Model = "";
            ArrayList hardDriveInfo = new ArrayList();
            // Each disk's model and interface type are recorded. Only the first entry receives the
            // serial.
            ManagementObjectSearcher herddiskQuery = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");

            foreach (ManagementObject wmi_HD in herddiskQuery.Get())
            {

                HardDrive hd = new HardDrive();
                hd.Model = wmi_HD["Model"].ToString();
                hd.Type = wmi_HD["InterfaceType"].ToString();
                hardDriveInfo.Add(hd);


            }

            herddiskQuery = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
            foreach (ManagementObject service in herddiskQuery.Get())
            {
                HardDrive hd = (HardDrive)hardDriveInfo[0];
                if (service["SerialNumber"] == null) hd.SerialNo = "None";
                else hd.SerialNo = service["SerialNumber"].ToString();
                SerialNumber = ChangeSerialCode(hd.SerialNo);
                break;
            }
            return SerialNumber;
        }

        /// <summary>
        /// Creates the folder and marks it hidden when it does not exist. An existing folder is
        /// left unchanged.
        /// </summary>
        private void CheckFolderExist(string Path)
        {
            if (!Directory.Exists(Path))
            {
                // Try to create the directory.
                DirectoryInfo di = Directory.CreateDirectory(Path);
                di.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            }
        }

        /// <summary>
        /// When the file is absent, asks for a serial, writes it encrypted to a hidden file, and
        /// stores the same bytes as "Temporary" in the current user's registry. It returns the
        /// entered serial, or the argument unchanged when the file exists.
        /// </summary>
        private string CheckLicenseFileExist(string Path, string SerialNumberFromClient)
        {
            if (!File.Exists(Path))
            {
                EnterSerial enter = new EnterSerial();
                enter.ShowDialog();
                SerialNumberFromClient = enter.getEnteredSerial();
                FileStream fileStream = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Write);

                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
                DES.Key = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");
                DES.IV = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");

                CryptoStream cryptoStream = new CryptoStream(fileStream, DES.CreateEncryptor(), CryptoStreamMode.Write);
                byte[] tmp = ASCIIEncoding.ASCII.GetBytes(SerialNumberFromClient);
                cryptoStream.Write(tmp, 0, tmp.Length);

                cryptoStream.Close();
                fileStream.Close();
                //after file written we hide it 
                File.SetAttributes(Path, FileAttributes.Hidden);
                Microsoft.Win32.RegistryKey Keys = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
                Keys.CreateSubKey("AADB");
                Keys = Keys.OpenSubKey("AADB", true);
                Keys.CreateSubKey("1.0");
                Keys = Keys.OpenSubKey("1.0", true);
                Keys.SetValue("Temporary", tmp);

            }
            return SerialNumberFromClient;
        }


        /// <summary>
        /// Writes the given serial encrypted to the file only when the file is absent. The argument
        /// is returned unchanged either way.
        /// </summary>
        private string CreateLicenseFileExist(string Path, string SerialNumberFromClient)
        {
            if (!File.Exists(Path))
            {
                FileStream fileStream = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Write);

                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
                DES.Key = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");
                DES.IV = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");

                CryptoStream cryptoStream = new CryptoStream(fileStream, DES.CreateEncryptor(), CryptoStreamMode.Write);
                byte[] tmp = ASCIIEncoding.ASCII.GetBytes(SerialNumberFromClient);
                cryptoStream.Write(tmp, 0, tmp.Length);

                cryptoStream.Close();
                fileStream.Close();

            }
            return SerialNumberFromClient;
        }
        /// <summary>
        /// Decrypts the whole file with the same key and IV the writers use and returns the text.
        /// It throws if the file is missing.
        /// </summary>
        private string GetDecryptedSerial(string Path)
        {
            FileStream fileStream = new FileStream(Path, FileMode.Open, FileAccess.Read);

            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            DES.Key = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");
            DES.IV = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");

            CryptoStream cryptoStream = new CryptoStream(fileStream, DES.CreateDecryptor(), CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cryptoStream);
            string val = sr.ReadToEnd();

            string ForReturn = val;
            sr.Close();
            fileStream.Close();
            return ForReturn;
        }
        /// <summary>
        /// Derives Full and Demo codes from the disk serial code and compares them with the stored
        /// file text and the entered serial. It rewrites the file for a new valid entry, counts
        /// demo days, and asks again on failure by calling itself.
        /// </summary>
        private void CheckKey(string EnteredSerial, string Cryptic_Text, string FullKey, string DemoKey)
        {
            string Path = "";
            string SerialNumber = getSerialNumber();
            if (!File.Exists(@"C:\Users\Public\SharedLibrary\first.dbt"))
            {
                CheckLicenseFileExist(@"C:\Users\Public\SharedLibrary\first.dbt", Path);
            }
            // The "Date" value records the first-run day of year. It is taken from network time
            // when the HTTP probe succeeds, otherwise from the local clock.
            string ssaved = getRegistyValue(@"Software\AADB\1.0", "Date");
            if (ssaved == null)
            {
                Microsoft.Win32.RegistryKey Keys = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true);
                Keys.CreateSubKey("AADB");
                Keys = Keys.OpenSubKey("AADB", true);
                Keys.CreateSubKey("1.0");
                Keys = Keys.OpenSubKey("1.0", true);
                bool isConnected = ConnectionAvailable("http://www.google.com");
                if (isConnected)
                {
                    DateTime dtSaved = GetNetworkTime();
                    Keys.SetValue("Date", dtSaved.DayOfYear.ToString());
                    ssaved = dtSaved.DayOfYear.ToString();
                }
                else
                {
                    Keys.SetValue("Date", System.DateTime.Now.DayOfYear.ToString());
                    ssaved = System.DateTime.Now.DayOfYear.ToString();
                }
            }
            Cryptic_Text = GetDecryptedSerial(@"C:\Users\Public\SharedLibrary\first.dbt");
            // Only the last eight characters are used, so the serial code needs at least eight
            // digits. Eight digits always fit in an int.
            SerialNumber = SerialNumber.Substring(SerialNumber.Length-8,8);
            int Hdnumber = Convert.ToInt32(SerialNumber);
            // Integer division truncates. For 12345678: Full = |536768 - 18643| = 518125 and Demo
            // = |685871 + 182739| = 868610.
            string Full = Math.Abs(Hdnumber / 23 - 18643).ToString();
            string Demo = Math.Abs(Hdnumber / 18 + 182739).ToString();
            // A correct Full entry that differs from the stored text replaces the file content
            // with the entered serial.
            if (!Full.Equals(Cryptic_Text) && Full.Equals(EnteredSerial))
            {
                File.Delete(@"C:\Users\Public\SharedLibrary\first.dbt");
                Path = CreateLicenseFileExist(@"C:\Users\Public\SharedLibrary\first.dbt", EnteredSerial);
            }

            if (Demo.Equals(Cryptic_Text))
            {
                Error error1 = new Error("This is Demo Version of AADB");
                error1.ShowDialog();
                
                checkDate();
                // The hidden file's day must equal the registry Date. A mismatch shows an error
                // and closes the active form.
                int ssaved_int = Convert.ToInt32(GetDecryptedSerial(@"C:\Users\Public\SharedLibrary\second.dbt"));
                int ssaved_intNow = Convert.ToInt32(ssaved);
                int ssupdate;
                bool isConnected = ConnectionAvailable("http://www.google.com");
                if (isConnected)
                {
                    DateTime dtNow = GetNetworkTime();
                    ssupdate = Convert.ToInt32(dtNow.DayOfYear.ToString());
                }
                else
                {
                    ssupdate = Convert.ToInt32(System.DateTime.Now.DayOfYear.ToString());
                }
                if (ssaved_int != ssaved_intNow)
                {
                    Error error = new Error("Something is wrong with your license");
                    error.ShowDialog();
                    Form.ActiveForm.Close();
                }
                string timeLeft = "";
                // Days left = 7 - (today - saved day), floored at 0 in the message. Saved 100 and
                // today 104 gives 3.
                if (7 - (ssupdate - ssaved_intNow) >= 0)
                {
                    Error error = new Error("There are " + (7 - (ssupdate - ssaved_intNow)).ToString() + " days left to use AADB");
                    error.ShowDialog();
                }
                else
                {
                    Error error = new Error("There are " + (0).ToString() + " days left to use AADB");
                    error.ShowDialog();
                }
                // From seven days on, a new serial is asked for. Only a Full match is checked
                // again; any other entry closes the active form.
                if (ssupdate - ssaved_intNow >= 7)
                {
                    Error error = new Error("You can not use DEMO");
                    error.ShowDialog();

                    EnterSerial enter = new EnterSerial();
                    enter.ShowDialog();
                    string SerialForCheck = enter.getEnteredSerial();
                    if (SerialForCheck.Equals(Full))
                    {
                        string Temp = GetDecryptedSerial(@"C:\Users\Public\SharedLibrary\first.dbt");
                        CheckKey(SerialForCheck, Temp, Full, Demo);
                    }
                    else
                    {
                        Form.ActiveForm.Close();
                    }
                }
            }
            // A Demo entry that differs from the stored text is stored, and day counting then runs
            // as in the branch above.
            if (!Demo.Equals(Cryptic_Text) && Demo.Equals(EnteredSerial))
            {
                File.Delete(@"C:\Users\Public\SharedLibrary\first.dbt");
                Path = CreateLicenseFileExist(@"C:\Users\Public\SharedLibrary\first.dbt", EnteredSerial);
                Error error1 = new Error("This is Demo Version of AADB");
                error1.ShowDialog();
                checkDate();
                int ssaved_int = Convert.ToInt32(GetDecryptedSerial(@"C:\Users\Public\SharedLibrary\second.dbt"));
                int ssaved_intNow = Convert.ToInt32(ssaved);
                int ssaved_update;
                bool isConnected = ConnectionAvailable("http://www.google.com");
                if (isConnected)
                {
                    DateTime dtNow = GetNetworkTime();
                    ssaved_update = Convert.ToInt32(dtNow.DayOfYear.ToString());
                }
                else
                {
                    ssaved_update = Convert.ToInt32(System.DateTime.Now.DayOfYear.ToString());
                }
                if (ssaved_int != ssaved_intNow)
                {
                    Error error = new Error("Something is wrong with your license");
                    error.ShowDialog();
                    Form.ActiveForm.Close();
                }
                if (7 - (ssaved_update - ssaved_intNow) >= 0)
                {
                    Error error = new Error("There are " + (7 - (ssaved_update - ssaved_intNow)).ToString() + " days left to use AADB");
                    error.ShowDialog();
                }
                else
                {
                    Error error = new Error("There are " + (0).ToString() + " days left to use AADB");
                    error.ShowDialog();
                }
                if (ssaved_update - ssaved_intNow >= 7)
                {
                    Error error = new Error("You can not use DEMO");
                    error.ShowDialog();

                    EnterSerial enter = new EnterSerial();
                    enter.ShowDialog();
                    string SerialForCheck = enter.getEnteredSerial();
                    string Temp = GetDecryptedSerial(@"C:\Users\Public\SharedLibrary\first.dbt");
                    CheckKey(SerialForCheck, Temp, Full, Demo);
                }
            }
            // Any entry matching neither code is rejected and the check repeats with a newly
            // entered serial.
            if (!Full.Equals(EnteredSerial) && !Demo.Equals(EnteredSerial))
            {
                Error error = new Error("Your serial number is incorrect.");
                error.ShowDialog();

                EnterSerial enter = new EnterSerial();
                enter.ShowDialog();
                string SerialForCheck = enter.getEnteredSerial();

                string Temp = GetDecryptedSerial(@"C:\Users\Public\SharedLibrary\first.dbt");
                CheckKey(SerialForCheck, Temp, Full, Demo);
            }
        }

        /// <summary>
        /// Returns the named value under the current user key, or null when the key is absent.
        /// </summary>
        private string getRegistyValue(string Path, string Temp)
        {
            Microsoft.Win32.RegistryKey Keys = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Path, false);
            if (Keys == null) return null;
            string version = (string)Keys.GetValue(Temp);
            return version;
        }

        public static DateTime GetNetworkTime()
        {
            //default Windows time server
            const string ntpServer = "time.windows.com";

            // NTP message size (RFC 2030)
            var ntpData = new byte[48];

            //Setting the Leap Indicator, Version Number and Mode values
            ntpData[0] = 0x1B; //LI = 0 (no warning), VN = 3 (IPv4 only), Mode = 3 (Client Mode)

            // Only the first address returned by DNS is used.
            var addresses = Dns.GetHostEntry(ntpServer).AddressList;

            //The UDP port number assigned to NTP is 123
            var ipEndPoint = new IPEndPoint(addresses[0], 123);
            //NTP uses UDP

            using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                socket.Connect(ipEndPoint);

                socket.Send(ntpData);
                socket.Receive(ntpData);
                socket.Close();
            }
            // Offset to get to the "Transmit Timestamp" field (time at which the reply 
            // departed the server for the client, in 64-bit timestamp format."
            const byte serverReplyTime = 40;

            //Get the seconds part
            ulong intPart = BitConverter.ToUInt32(ntpData, serverReplyTime);

            //Get the seconds fraction
            ulong fractPart = BitConverter.ToUInt32(ntpData, serverReplyTime + 4);

            const ulong millisecondsPerSecond = 1000;
            const ulong ntpMillisecondsPerFractionOfSecond = 0x100000000;
            //Convert From big-endian to little-endian
            intPart = (intPart & 0x000000FF) << 24 | (intPart & 0x0000FF00) << 8 | (intPart & 0x00FF0000) >> 8 | (intPart & 0xFF000000) >> 24;
            fractPart = (fractPart & 0x000000FF) << 24 | (fractPart & 0x0000FF00) << 8 | (fractPart & 0x00FF0000) >> 8 | (fractPart & 0xFF000000) >> 24;

            // The fraction is scaled from 2^32 steps to milliseconds: 0x80000000 adds 500 ms.
            ulong milliseconds = intPart * millisecondsPerSecond + fractPart * millisecondsPerSecond / ntpMillisecondsPerFractionOfSecond;
            //**UTC** time
            var networkDateTime = (new DateTime(1900, 1, 1)).AddMilliseconds((long)milliseconds);

            return networkDateTime;
        }
        /// <summary>
        /// Returns true only for an HTTP 200 reply. A WebException, which GetResponse raises for
        /// failed connections and error statuses, returns false.
        /// </summary>
        public bool ConnectionAvailable(string strServer)
        {
            try
            {
                HttpWebRequest reqFP = (HttpWebRequest)HttpWebRequest.Create(strServer);

                HttpWebResponse rspFP = (HttpWebResponse)reqFP.GetResponse();
                if (HttpStatusCode.OK == rspFP.StatusCode)
                {
                    // HTTP = 200 - Internet connection available, server online
                    rspFP.Close();
                    return true;
                }
                else
                {
                    // Other status - Server or connection not available
                    rspFP.Close();
                    return false;
                }
            }
            catch (WebException)
            {
                // Exception - connection not available
                return false;
            }
        }

        /// <summary>
        /// Turns each character into digits: a digit stays itself, a space gives 0, and any other
        /// character gives its uppercase code minus 64. "AB 12" gives "1", "2", "0", "1", "2", that
        /// is "12012".
        /// </summary>
        private string ChangeSerialCode(string SerialNumber)
        {
            string Code = "";
            for (int i = 0; i < SerialNumber.Length; i++)
            {
                char[] code_array = SerialNumber.ToCharArray(i, 1);
                int number;
                bool isNumber = Int32.TryParse(code_array[0].ToString(), out number);
                if (!isNumber)
                {
                    char chr = code_array[0];
                    int value = 0;
                    if (chr.Equals(' ')) value = 0;
                    else value = Char.ToUpper(chr) - 64;
                    Code += value.ToString();

                }
                else Code += number.ToString();

            }
            return Code;
        }

        /// <summary>
        /// Holds the WMI values for one disk; getSerialNumber sets Model, Type and SerialNo.
        /// </summary>
        private class HardDrive
        {
            private string model = null;

            public string Model
            {
                get { return model; }
                set { model = value; }
            }
            private string name = null;

            public string Name
            {
                get { return name; }
                set { name = value; }
            }
            private string type = null;

            public string Type
            {
                get { return type; }
                set { type = value; }
            }
            private string serialNo = null;

            public string SerialNo
            {
                get { return serialNo; }
                set { serialNo = value; }
            }
        }
    }
}
