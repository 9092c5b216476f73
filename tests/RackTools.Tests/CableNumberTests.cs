using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using Change_Filters = ChangeFilters.Change_Filters;

namespace RackTools.Tests
{
    public class CableNumberTests
    {
        [Theory]
        [InlineData("22,-6", "52,-6")]
        [InlineData("52,-6", "22,-6")]
        public void SelectObjectsOnscreen_numbers_both_ends_of_a_cable_with_its_out_and_in_records(string first, string last)
        {
            Cad.Library("Acme", new Cad.Device { Model = "X100", OUTs = @"VideoD:1_SDI(Out" });
            using (Cad cad = new Cad())
            {
                cad.InsertDevice("0,100", "SYSNAME=CAM1", "MODEL=Acme X100", "POWER=40W", "USER=Yes");
                cad.Type("ALL");
                cad.Command("GETRACKINFO");
                // CAM1 at 0,0: its output stub ends at 22,-6.
                cad.Type("0,0");
                Cad.Ui(() => Cad.Control<Button>(Cad.OpenForm<Change_Filters>(), "Save").PerformClick());
                // P1 at 60,-4: the left edge of its first port is at 52, its middle at -6.
                cad.CreatePatch("60,-4", "1", "RJ45");
                cad.Type(first, "37,-6", last, "");
                cad.Command("PLINE");

                BlockReference cam1 = cad.ModelSpace<BlockReference>()[1];
                // CAM1 lies on a locked layer: the command only reads it.
                using (Transaction tr = cad.Doc.Database.TransactionManager.StartTransaction())
                {
                    LayerTableRecord locked = new LayerTableRecord { Name = "Locked", IsLocked = true };
                    ((LayerTable)tr.GetObject(cad.Doc.Database.LayerTableId, OpenMode.ForWrite)).Add(locked);
                    tr.AddNewlyCreatedDBObject(locked, true);
                    tr.Commit();
                }
                cam1.Layer = "Locked";
                Polyline cable = cad.ModelSpace<Polyline>().Single();
                cad.Type("C", "1", "OUT", cam1.Handle.ToString(), cable.Handle.ToString());
                cad.Command("SELECTOBJECTSONSCREEN");

                // Drawn either way, the cable starts at CAM1 after the command.
                Assert.Equal(new Point3d(22, -6, 0), cable.StartPoint);
                var labels = cad.ModelSpace<MText>();
                Assert.Equal(new[] { new Point3d(26, -4, 0), new Point3d(39, -4, 0) }, labels.Select(m => m.Location));
                foreach (MText label in labels)
                {
                    Assert.Equal("C01", label.Contents);
                    Assert.Equal(new object[] { "CABLE_NUMBER", "C01", "CAM1|SDI|Out|||Acme X100", "P1|RJ45|1A|||Panel" }, label.XData.AsArray().Select(v => v.Value));
                }
            }
        }

        [Theory]
        [InlineData("OUT", "CAM1||CAM1|", "P1|||Panel")]
        [InlineData("IN", "P1|||Panel", "CAM1||CAM1|")]
        public void SelectObjectsOnscreen_records_a_panel_end_that_has_no_port_labels(string side, string outRecord, string inRecord)
        {
            using (Cad cad = new Cad())
            {
                string cam1 = cad.InsertDevice("0,0", "SYSNAME=CAM1");
                cad.Type("PANEL", "40,0", "PATCHNAME=P1", "").Command("-INSERT");
                // From CAM1's right edge to P1's left edge; IN turns it round, so P1 is at its start.
                cad.Type("6,1", "40,1", "").Command("PLINE");
                cad.Type("C", "1", side, cam1, cad.ModelSpace<Polyline>().Single().Handle.ToString());
                cad.Command("SELECTOBJECTSONSCREEN");

                string record = "CABLE_NUMBER C01 " + outRecord + " " + inRecord;
                Assert.Equal(new[] { record, record }, cad.ModelSpace<MText>().Select(m => string.Join(" ", m.XData.AsArray().Select(v => v.Value))));
            }
        }

        [Theory]
        [InlineData("IN", "-30,-1.5", "0,-1.5", "|||||", "CAM1||ABCD||ABCD")]
        [InlineData("OUT", "6,1", "36,1", "CAM1||CAM1||ABCD", "|||||")]
        public void SelectObjectsOnscreen_reads_a_device_whose_labels_are_equally_far_from_the_cable_end(string side, string first, string last, string outRecord, string inRecord)
        {
            using (Cad cad = new Cad())
            {
                // Its labels' lower left corners (0,0) and (0,-3) are 1.5 from 0,-1.5, their upper right ones (6,2.5) and (6,-0.5) 1.5 from 6,1.
                string cam1 = cad.InsertDevice("0,0", "SYSNAME=CAM1", "LOCATION=ABCD");
                cad.Type(first, last, "").Command("PLINE");
                cad.Type("C", "1", side, cam1, cad.ModelSpace<Polyline>().Single().Handle.ToString());
                cad.Command("SELECTOBJECTSONSCREEN");

                string record = "CABLE_NUMBER C01 " + outRecord + " " + inRecord;
                Assert.Equal(new[] { record, record }, cad.ModelSpace<MText>().Select(m => string.Join(" ", m.XData.AsArray().Select(v => v.Value))));
            }
        }
    }
}
