using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

namespace RackTools.Tests
{
    public class CreateTermTests
    {
        [Fact]
        public void CreateTerm_places_one_block_a_connector_and_keeps_the_full_description_of_the_name_up_to_date()
        {
            using (Cad cad = new Cad())
            {
                Assert.True(cad.CreateTerm("0,0", "1", "19-Inch", "BNC", "HDMI"), "Create was enabled with an empty name");
                var panels = cad.ModelSpace<BlockReference>();
                Assert.Equal(new[] { "T1_1", "T1_2" }, panels.Select(p => p.Name));
                Assert.Equal(new[] { "BNC", "HDMI" }, panels.Select(p => Cad.Attributes(p)["TYPE"]));
                foreach (BlockReference p in panels)
                {
                    var a = Cad.Attributes(p);
                    Assert.Equal(("T1", "483", "1", "80", "BNC,HDMI,"), (a["TERMNAME"], a["TERMWIDTH"], a["TERMHEIGHT"], a["TERMDEPTH"], a["FULL DESCRIPTION"]));
                    Assert.Equal(new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0), p.Position);
                }

                cad.CreateTerm("50,0", "1", "19-Inch", "VGA");
                panels = cad.ModelSpace<BlockReference>();
                Assert.Equal(new[] { "T1_1", "T1_2", "T1_3" }, panels.Select(p => p.Name));
                Assert.Equal("VGA", Cad.Attributes(panels[2])["TYPE"]);
                Assert.All(panels, p => Assert.Equal("BNC,HDMI,VGA,", Cad.Attributes(p)["FULL DESCRIPTION"]));
            }
        }
    }
}
