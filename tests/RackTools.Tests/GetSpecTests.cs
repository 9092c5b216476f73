using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace RackTools.Tests
{
    public class GetSpecTests
    {
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>Answers the next save dialog (Mono shows it as a form of CommonDialog's):
        /// types the path and clicks Save, or clicks Cancel for null.</summary>
        static void Answer(string path) => Cad.Ui(() =>
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.GetType().DeclaringType == typeof(CommonDialog));
                if (f == null) return;
                timer.Dispose();
                if (path != null) All(f).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                All(f).OfType<Button>().Single(b => b.Text == (path == null ? "Cancel" : "Save")).PerformClick();
            };
            timer.Start();
        });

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
                cad.CreateTerm("300,0", "1", "19-Inch", "BNC", "HDMI", "BNC");

                // A second export from the same drawing gives the same rows.
                foreach (string file in new[] { path, Path.GetFullPath("spec2.xls") })
                {
                    File.Delete(file);
                    List<string> unknown = Cad.NotExistedDevices();
                    Answer(file);
                    cad.Command("GETSPEC");
                    Assert.Equal(new[] { "CAM2 - Nobody Z9" }, unknown);

                    ISheet sheet;
                    using (FileStream stream = File.OpenRead(file)) sheet = new HSSFWorkbook(stream).GetSheetAt(0);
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
                    }, Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => string.Join("|", Enumerable.Range(0, 10).Select(c => sheet.GetRow(r).GetCell(c)?.ToString()))));
                }
            }
        }

        [Fact]
        public void GetSpec_cancelled_writes_nothing()
        {
            using (Cad cad = new Cad())
            {
                string[] before = Directory.GetFiles(".");
                Answer(null);
                cad.Command("GETSPEC");
                Assert.Equal(before, Directory.GetFiles("."));
            }
        }
    }
}
