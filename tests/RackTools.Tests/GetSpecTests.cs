/*
 * Checks GETSPEC, which writes a specification of the drawing's devices, hard options, racks,
 * patch and term panels and panel connectors to an .xls file chosen in a save dialog. Answer
 * starts a UI timer that waits for that dialog and then fills in the path and clicks Save, or
 * clicks Cancel, so it has to be called before the command that shows the dialog. Export deletes
 * the file, answers, runs the command and reads the first sheet back with NPOI as rows of ten
 * cells joined by |. The cases cover the whole table, the IP and empty fields, a hard option, a
 * term panel without FULL DESCRIPTION, references in an unused definition and cancelling.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace RackTools.Tests
{
    public class GetSpecTests
    {
        /// <summary>
        /// Walks the control tree depth first, yielding each control before its children, so fields
        /// inside nested containers are found too.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>Answers the next save dialog (Mono shows it as a form of CommonDialog's):
        /// types the path and clicks Save, or clicks Cancel for null.</summary>
        static void Answer(string path) => Cad.Ui(() =>
        {
            // The timer polls every 20 ms and is disposed on the first tick that finds the dialog,
            // so it answers one dialog only.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                // The dialog is recognised as a visible form whose type is nested in CommonDialog.
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.GetType().DeclaringType == typeof(CommonDialog));
                if (f == null) return;
                timer.Dispose();
                // The filename box is the one plain ComboBox with the DropDown style; Single
                // throws unless exactly one matches.
                if (path != null) All(f).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                All(f).OfType<Button>().Single(b => b.Text == (path == null ? "Cancel" : "Save")).PerformClick();
            };
            timer.Start();
        });

        /// <summary>Runs GETSPEC into the file; returns its rows, the cells joined by "|".</summary>
        static List<string> Export(Cad cad, string file)
        {
            // Deleting first means the read below can only succeed on a file this export wrote.
            File.Delete(file);
            Answer(file);
            cad.Command("GETSPEC");
            ISheet sheet;
            using (FileStream stream = File.OpenRead(file)) sheet = new HSSFWorkbook(stream).GetSheetAt(0);
            // Rows run from 0 to LastRowNum and columns from 0 to 9; a missing row or cell joins
            // as an empty string, which is why the expected rows end in runs of |.
            return Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => string.Join("|", Enumerable.Range(0, 10).Select(c => sheet.GetRow(r)?.GetCell(c)?.ToString()))).ToList();
        }

        [Fact]
        public void GetSpec_writes_devices_racks_panels_and_connectors_to_the_xls_and_lists_unknown_devices()
        {
            Cad.Library("Acme", new Cad.Device { Model = "X100", Comment = "Camera" });
            string path = Path.GetFullPath("spec.xls");
            using (Cad cad = new Cad())
            {
                cad.InsertDevice("0,0", "SYSNAME=CAM1", "MODEL=Acme X100", "POWER=350W", "LOCATION=Studio", "IP=10.0.0.1", "USER=Yes");
                cad.InsertDevice("0,50", "SYSNAME=CAM2", "MODEL=Nobody Z9", "POWER=10W", "LOCATION=", "IP=", "USER=Yes");
                cad.Type("100,0").DrawRack("Front");
                cad.CreatePatch("200,0", "3", "RJ45");
                // The connectors BNC, HDMI, BNC give the Panel Connector rows BNC with quantity 2
                // and HDMI with 1.
                cad.CreateTerm("300,0", "1", "19-Inch", "BNC", "HDMI", "BNC");

                // A second export from the same drawing gives the same rows.
                foreach (string file in new[] { path, Path.GetFullPath("spec2.xls") })
                {
                    List<string> unknown = Cad.NotExistedDevices();
                    List<string> rows = Export(cad, file);
                    Assert.Equal(new[] { "CAM2 - Nobody Z9" }, unknown);
                    // MODEL Acme X100 is split into Manufacturer Acme and Model X100. CAM2, which
                    // the library lacks, keeps its row with only name, maker and model, and the
                    // second export must match this table exactly.
                    Assert.Equal(new[]
                    {
                        "Option Type|N|Sysname|Manufacturer|Model|Description|Quantity|Power|Location|IP Address",
                        "Device|1.0|CAM1|Acme|X100|Camera|1|350|Studio|10.0.0.1",
                        "Device|2.0|CAM2|Nobody|Z9|||||",
                        "Rack|3.0|R1|Rack|Rack,Height is 42 units, Depth is 600 mm.||1|||",
                        "Patch Panel|4.0|P1|Patch Panel|Patch Panel, Size is 3, Depth is 80mm with connectors: RJ45||1|||",
                        "Term Panel|5.0|T1|Term Panel|Term Panel with connectors: BNC,HDMI,BNC ,Depth is 80mm||1|||",
                        "Panel Connector||||BNC||2|||",
                        "Panel Connector||||HDMI||1|||",
                    }, rows);
                }
            }
        }

        [Fact]
        public void GetSpec_takes_the_ip_from_the_IP_tag_and_not_from_a_DESCRIPTION_tag()
        {
            Cad.Library("Acme", new Cad.Device { Model = "X100", Comment = "Camera" });
            using (Cad cad = new Cad())
            {
                cad.InsertDevice("0,0", "SYSNAME=CAM1", "MODEL=Acme X100", "POWER=350W", "LOCATION=Studio", "IP=10.0.0.1", "DESCRIPTION=Front camera", "USER=Yes");
                Assert.Equal("Device|1.0|CAM1|Acme|X100|Camera|1|350|Studio|10.0.0.1", Export(cad, Path.GetFullPath("spec.xls"))[1]);
            }
        }

        [Fact]
        public void GetSpec_leaves_power_location_and_ip_empty_for_a_device_without_them()
        {
            Cad.Library("Acme", new Cad.Device { Model = "X100", Comment = "Camera" });
            using (Cad cad = new Cad())
            {
                cad.InsertDevice("0,0", "SYSNAME=CAM1", "MODEL=Acme X100", "POWER=350W", "LOCATION=Studio", "IP=10.0.0.1", "USER=Yes");
                // CAM2 is inserted through -INSERT with only SYSNAME, MODEL and USER answered, so
                // its Power, Location and IP cells come out empty.
                cad.Type("CAM", "0,50", "SYSNAME=CAM2", "MODEL=Acme X100", "USER=Yes", "").Command("-INSERT");
                Assert.Equal("Device|2.0|CAM2|Acme|X100|Camera|1|||", Export(cad, Path.GetFullPath("spec.xls"))[2]);
            }
        }

        [Fact]
        public void GetSpec_writes_a_hard_option_missing_from_the_library_without_power()
        {
            Cad.Library("Acme", new Cad.Device { Model = "X100", Comment = "Camera" });
            using (Cad cad = new Cad())
            {
                cad.InsertDevice("0,0", "SYSNAME=CAM1", "MODEL=Acme X100", "POWER=350W", "HARD OPTION 1=PSU2", "USER=Yes");
                // The hard option is numbered under its device, 1.1 for the first one under device
                // 1, and takes that device's maker.
                Assert.Equal("Hard Option|1.1||Acme|PSU2||1|||", Export(cad, Path.GetFullPath("spec.xls"))[2]);
            }
        }

        [Fact]
        public void GetSpec_writes_a_term_panel_without_FULL_DESCRIPTION()
        {
            using (Cad cad = new Cad())
            {
                cad.Type("TERM", "0,0", "TERMNAME=T1", "").Command("-INSERT");
                // Without FULL DESCRIPTION the connector part is empty, leaving two spaces before
                // the comma.
                Assert.Equal("Term Panel|1.0|T1|Term Panel|Term Panel with connectors:  ,Depth is 80mm||1|||", Export(cad, Path.GetFullPath("spec.xls"))[1]);
            }
        }

        [Fact]
        public void GetSpec_leaves_out_references_inside_an_unused_block_definition()
        {
            Cad.Library("Acme", new Cad.Device { Model = "X100", Comment = "Camera" });
            using (Cad cad = new Cad())
            {
                cad.InsertDevice("0,0", "SYSNAME=CAM1", "MODEL=Acme X100", "POWER=350W", "LOCATION=Studio", "IP=10.0.0.1", "USER=Yes");
                using (Transaction tr = cad.Doc.Database.TransactionManager.StartTransaction())
                {
                    BlockTable bt = (BlockTable)tr.GetObject(cad.Doc.Database.BlockTableId, OpenMode.ForWrite);
                    BlockTableRecord unused = new BlockTableRecord { Name = "UNUSED" };
                    bt.Add(unused);
                    tr.AddNewlyCreatedDBObject(unused, true);
                    // A DEVICE reference nested in a definition that nothing inserts must not add
                    // a row, so row 1 is still CAM1's.
                    BlockReference nested = new BlockReference(Point3d.Origin, bt["DEVICE"]);
                    unused.AppendEntity(nested);
                    tr.AddNewlyCreatedDBObject(nested, true);
                    tr.Commit();
                }
                Assert.Equal("Device|1.0|CAM1|Acme|X100|Camera|1|350|Studio|10.0.0.1", Export(cad, Path.GetFullPath("spec.xls"))[1]);
            }
        }

        [Fact]
        public void GetSpec_cancelled_writes_nothing()
        {
            using (Cad cad = new Cad())
            {
                // Comparing the directory listing before and after shows that Cancel leaves no
                // file behind.
                string[] before = Directory.GetFiles(".");
                Answer(null);
                cad.Command("GETSPEC");
                Assert.Equal(before, Directory.GetFiles("."));
            }
        }
    }
}
