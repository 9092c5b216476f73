/*
 * Drives the CREATEPATCH command through its dialog and checks the blocks it leaves in model
 * space. The first test closes the dialog without creating anything and expects only the
 * PatchDirection layer. It then places a three-port panel through cad.CreatePatch and reads each
 * block's attributes, position and MText numbering. The second test checks that a cancelled
 * placement leaves the earlier panel's QUANTITY alone. The third fills the form by control name,
 * checks that Create stays disabled for a quantity that is no number, and checks that numbering
 * continues past an existing A_B_1 block.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;
using PatchForm = CreatePatch.PatchForm;

namespace RackTools.Tests
{
    public class CreatePatchTests
    {
        [Fact]
        public void CreatePatch_places_one_block_a_port_and_a_cancelled_dialog_adds_only_the_layers()
        {
            using (Cad cad = new Cad())
            {
                // The handler is registered before Command runs, so it is already waiting when the
                // dialog opens; closing the dialog without Create must leave model space empty.
                Cad.WhenShown<PatchForm>(form => form.Close());
                cad.Command("CREATEPATCH");
                Assert.Empty(cad.ModelSpace<Entity>());
                using (Transaction tr = cad.Doc.Database.TransactionManager.StartTransaction())
                    Assert.True(((LayerTable)tr.GetObject(cad.Doc.Database.LayerTableId, OpenMode.ForRead)).Has("PatchDirection"));

                Assert.True(cad.CreatePatch("10,20", "3", "RJ45"), "Create was enabled without a type");

                // Quantity 3 at 10,20 gives three blocks named P1_1 to P1_3, all inserted at the
                // same point.
                var ports = cad.ModelSpace<BlockReference>();
                Assert.Equal(new[] { "P1_1", "P1_2", "P1_3" }, ports.Select(p => p.Name));
                for (int i = 0; i < 3; i++)
                {
                    var a = Cad.Attributes(ports[i]);
                    // Every port carries the panel's attributes unchanged: width 483, height 1 and
                    // depth 80, the same for all three.
                    Assert.Equal(("P1", "RJ45", "483", "1", "80"), (a["PATCHNAME"], a["TYPE"], a["PATCHWIDTH"], a["PATCHHEIGHT"], a["PATCHDEPTH"]));
                    Assert.Equal(new Autodesk.AutoCAD.Geometry.Point3d(10, 20, 0), ports[i].Position);
                    var texts = Cad.Definition(ports[i]).OfType<MText>();
                    // Each port's definition holds its own number twice on PatchNumber, e.g. port
                    // 2 has two MTexts reading 2, beside the A and B labels on PatchDirection.
                    Assert.Equal(new[] { (i + 1).ToString(), (i + 1).ToString() }, texts.Where(t => t.Layer == "PatchNumber").Select(t => t.Contents));
                    Assert.Equal(new[] { "A", "B" }, texts.Where(t => t.Layer == "PatchDirection").Select(t => t.Contents));
                }
            }
        }

        [Fact]
        public void CreatePatch_with_a_cancelled_placement_adds_no_panels_and_keeps_the_quantity()
        {
            using (Cad cad = new Cad())
            {
                cad.CreatePatch("10,20", "1", "RJ45");
                // An empty point answer cancels the second run, so the single block must still
                // read QUANTITY 1 and not the 3 asked for.
                cad.CreatePatch("", "3", "RJ45");
                Assert.Equal("1", Cad.Attributes(Assert.Single(cad.ModelSpace<BlockReference>()))["QUANTITY"]);
            }
        }

        [Fact]
        public void CreatePatch_takes_only_numbers_and_numbers_a_name_with_an_underscore_past_its_existing_blocks()
        {
            using (Cad cad = new Cad())
            {
                bool enabled = true;
                // With A_B_1 already in the drawing, numbering for the name A_B continues at 2, so
                // a quantity of 2 yields A_B_2 and A_B_3.
                cad.Type("A_B_1", "0,0", "").Command("-INSERT");
                Cad.WhenShown<PatchForm>(form =>
                {
                    foreach (var (box, text) in new[] { ("NameOfPanel", "A_B"), ("StartNumber", "1"), ("Quantity", "\u0662"), ("Type", "RJ45"), ("NumberOfUnits", "1") })
                        Cad.Control<TextBox>(form, box + "_TextBox").Text = text;
                    Cad.Control<RadioButton>(form, "FrontRadio").Checked = true;
                    Cad.Control<RadioButton>(form, "FullRack_Radio").Checked = true;
                    // Enabled is read while Quantity still holds the value that is no number, and
                    // only afterwards is Quantity set to 2 so that the click can place blocks.
                    enabled = Cad.Control<Button>(form, "Create_BTN").Enabled;
                    Cad.Control<TextBox>(form, "Quantity_TextBox").Text = "2";
                    Cad.Control<Button>(form, "Create_BTN").PerformClick();
                });
                cad.Type("0,0").Command("CREATEPATCH");
                Assert.False(enabled, "Create was enabled for a quantity that is no number");
                Assert.Equal(new[] { "A_B_1", "A_B_2", "A_B_3" }, cad.ModelSpace<BlockReference>().Select(p => p.Name));
            }
        }
    }
}
