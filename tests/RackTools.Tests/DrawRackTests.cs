/*
 * Checks DRAWRACK, which draws a rack as one block per view with RACKNAME, SIZE, DEPTH and
 * RACKVIEW attributes and lines on the RackBorder and RackLines layers. Whole runs go through
 * cad.DrawRack. Where a test must set a field, click a view button or inspect the form afterwards,
 * it opens the DrawRack form on the UI thread through Cad.Ui. The cases cover the three views, the
 * refusal of a second front view, reuse of an existing view's depth, and disabled view buttons
 * while the depth is no number. A last case checks the spacing of unit ticks and numbers in the
 * front and rear view classes, built by reflection.
 */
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
                // One point is queued for each view button, putting FRONT at 0,0, REAR at 100,0
                // and SIDE at 200,0.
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
                // The watcher for windows titled Attention! is set up on the UI thread before the
                // click; it returns the titles it closed, so a single warning gives one entry.
                Cad.Ui(() => warnings = Cad.CloseWindowsTitled("Attention!"));
                // A fourth point is queued in case the refused Front still prompts for one, and
                // the count of 3 below shows that nothing was drawn.
                cad.Type("300,0");
                Cad.Ui(() => Cad.Control<Button>(Cad.OpenForm<DrawRack.DrawRack>(), "Front").PerformClick());
                Assert.Equal(new[] { "Attention!" }, warnings);
                Assert.Equal(3, cad.ModelSpace<BlockReference>().Count);
            }
        }

        [Fact]
        public void DrawRack_reuses_the_depth_text_of_an_existing_view_without_adding_an_inch_mark()
        {
            using (Cad cad = new Cad())
            {
                cad.Type("0,0", "100,0").DrawRack("Front");
                Cad.Ui(() =>
                {
                    DrawRack.DrawRack form = Cad.OpenForm<DrawRack.DrawRack>();
                    // Inches is ticked for the rear view, yet both views report DEPTH 600, because
                    // the depth is taken from the front view already drawn and gets no inch mark.
                    Cad.Control<RadioButton>(form, "inches_RBTN").Checked = true;
                    Cad.Control<Button>(form, "Rear").PerformClick();
                });
                Assert.Equal(new[] { "600", "600" }, cad.ModelSpace<BlockReference>().Select(r => Cad.Attributes(r)["DEPTH"]));
            }
        }

        [Fact]
        public void DrawRack_keeps_the_view_buttons_disabled_while_the_depth_is_not_a_number()
        {
            using (Cad cad = new Cad())
            {
                cad.Command("DRAWRACK");
                Cad.Ui(() =>
                {
                    DrawRack.DrawRack form = Cad.OpenForm<DrawRack.DrawRack>();
                    Cad.Control<TextBox>(form, "RackName_Textbox").Text = "R1";
                    Cad.Control<TextBox>(form, "Quantity_Textbox").Text = "42";
                    // A lone dot is a depth that is no number, so clicking Front must leave the
                    // form visible and add no block.
                    Cad.Control<TextBox>(form, "RackDepth_Textbox").Text = ".";
                    Cad.Control<RadioButton>(form, "FullRack_Radio").Checked = true;
                    Cad.Control<Button>(form, "Front").PerformClick();
                    Assert.True(form.Visible);
                });
                Assert.Empty(cad.ModelSpace<BlockReference>());
            }
        }

        [Theory]
        [InlineData("DrawRack.RackFront")]
        [InlineData("DrawRack.RackRear")]
        public void Rack_views_space_unit_ticks_and_numbers_by_the_unit_size(string view)
        {
            using (Cad cad = new Cad())
            {
                cad.Type("0,0");
                // Both view classes are built directly from the same argument list, and the
                // assertions below rely on its ten units of 1.75.
                Cad.Ui(() => System.Activator.CreateInstance(typeof(DrawRack.DrawRack).Assembly.GetType(view), 10.0, "R1", 1.75, 48.3, 60.0, false, "600"));
                var definition = Cad.Definition(cad.ModelSpace<BlockReference>().Single());
                // Ten units of 1.75 make the outline 17.5 tall: ticks every 1.75 down to it, and
                // each number centred in its slot.
                Assert.Equal(Enumerable.Range(0, 11).Select(i => -i * 1.75), definition.OfType<Line>().Where(l => l.Layer == "RackLines").Select(l => l.StartPoint.Y).OrderByDescending(y => y));
                // Unit n's number must be centred between -(11-n)*1.75 and -(10-n)*1.75: unit 1
                // falls between -17.5 and -15.75 at the bottom, and unit 10 between -1.75 and 0 at
                // the top.
                Assert.All(definition.OfType<AttributeDefinition>().Where(a => a.Tag == "Units"), a => Assert.InRange((a.GeometricExtents.MinPoint.Y + a.GeometricExtents.MaxPoint.Y) / 2, -(11 - int.Parse(a.TextString)) * 1.75, -(10 - int.Parse(a.TextString)) * 1.75));
            }
        }
    }
}
