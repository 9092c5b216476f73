using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

namespace RackTools.Tests
{
    public class DrawRackTests
    {
        [Fact]
        public void DrawRack_draws_front_rear_and_side_views_and_refuses_a_second_front_view()
        {
            using (Cad cad = new Cad())
            {
                cad.Type("0,0", "100,0", "200,0").DrawRack("Front", "Rear", "Side");

                var racks = cad.ModelSpace<BlockReference>();
                Assert.Equal(new[] { "FRONT", "REAR", "SIDE" }, racks.Select(r => Cad.Attributes(r)["RACKVIEW"]));
                foreach (BlockReference rack in racks)
                {
                    var attributes = Cad.Attributes(rack);
                    Assert.Equal("R1", attributes["RACKNAME"]);
                    Assert.Equal("42", attributes["SIZE"]);
                    Assert.Equal("600", attributes["DEPTH"]);
                    // Four border lines and 43 unit ticks, and the 42 unit numbers.
                    Assert.Equal(47, Cad.Definition(rack).OfType<Line>().Count());
                    Assert.Equal(42, Cad.Definition(rack).OfType<AttributeDefinition>().Count(a => a.Tag == "Units"));
                }
                // The side view is as wide as the rack is deep: 600 mm on the 1:10 scale.
                Assert.Equal(new[] { 48.3, 48.3, 60 }, racks.Select(r => Cad.Definition(r).OfType<Line>().Where(l => l.Layer == "RackBorder").Min(l => l.Length)));

                var warnings = new System.Collections.Generic.List<string>();
                Cad.Ui(() => warnings = Cad.CloseWindowsTitled("Attention!"));
                cad.Type("300,0");
                Cad.Ui(() => Cad.Control<Button>(Cad.OpenForm<DrawRack.DrawRack>(), "Front").PerformClick());
                Assert.Equal(new[] { "Attention!" }, warnings);
                Assert.Equal(3, cad.ModelSpace<BlockReference>().Count);
            }
        }
    }
}
