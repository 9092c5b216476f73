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
    }
}
