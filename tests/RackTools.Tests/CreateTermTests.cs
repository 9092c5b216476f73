/*
 * Checks the CREATETERM command, which places one block per connector added in its dialog and
 * keeps a FULL DESCRIPTION attribute listing the connectors of every block that shares the panel
 * name. Most tests go through cad.CreateTerm. The Pasted helper instead sets the form's controls
 * by name, so a test can see whether Create was enabled and still close the dialog when it was
 * not. The cases cover a second run that extends an existing panel, a cancelled placement,
 * numbering past an existing block whose name has an underscore, and units that are no number.
 */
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
                // Two connectors give two blocks, T1_1 and T1_2, each with its own connector as
                // TYPE and both inserted at 0,0.
                Assert.True(cad.CreateTerm("0,0", "1", "19-Inch", "BNC", "HDMI"), "Create was enabled with an empty name");
                var panels = cad.ModelSpace<BlockReference>();
                Assert.Equal(new[] { "T1_1", "T1_2" }, panels.Select(p => p.Name));
                Assert.Equal(new[] { "BNC", "HDMI" }, panels.Select(p => Cad.Attributes(p)["TYPE"]));
                foreach (BlockReference p in panels)
                {
                    var a = Cad.Attributes(p);
                    // FULL DESCRIPTION joins the connectors with a trailing comma after each one,
                    // so BNC and HDMI give BNC,HDMI, on both blocks.
                    Assert.Equal(("T1", "483", "1", "80", "BNC,HDMI,"), (a["TERMNAME"], a["TERMWIDTH"], a["TERMHEIGHT"], a["TERMDEPTH"], a["FULL DESCRIPTION"]));
                    Assert.Equal(new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0), p.Position);
                }

                // A second run on the same name adds T1_3 for VGA and also rewrites the earlier
                // blocks, so all three end up reading BNC,HDMI,VGA,.
                cad.CreateTerm("50,0", "1", "19-Inch", "VGA");
                panels = cad.ModelSpace<BlockReference>();
                Assert.Equal(new[] { "T1_1", "T1_2", "T1_3" }, panels.Select(p => p.Name));
                Assert.Equal("VGA", Cad.Attributes(panels[2])["TYPE"]);
                Assert.All(panels, p => Assert.Equal("BNC,HDMI,VGA,", Cad.Attributes(p)["FULL DESCRIPTION"]));
            }
        }

        [Fact]
        public void CreateTerm_with_a_cancelled_placement_adds_no_rows_and_keeps_the_description()
        {
            using (Cad cad = new Cad())
            {
                cad.CreateTerm("5,5", "1", "19-Inch", "BNC");
                // The empty point cancels placement, so neither VGA nor HDMI reaches the
                // description of the only block, which stays BNC,.
                cad.CreateTerm("", "1", "19-Inch", "VGA", "HDMI");
                Assert.Equal("BNC,", Cad.Attributes(Assert.Single(cad.ModelSpace<BlockReference>()))["FULL DESCRIPTION"]);
            }
        }

        /// <summary>CREATETERM at 0,0 with BNC and HDMI, the name and the units as pasted; Create is
        /// clicked if it is enabled, else the dialog is closed. Returns whether it was enabled.</summary>
        static bool Pasted(Cad cad, string name, string units)
        {
            // The flag stays false unless the handler runs and finds Create enabled.
            bool enabled = false;
            Cad.WhenShown<CreateTerm.CreateTermForm>(form =>
            {
                foreach (string c in new[] { "BNC", "HDMI" })
                {
                    Cad.Control<ListBox>(form, "AllConn_Listbox").SelectedItem = c;
                    Cad.Control<Button>(form, "Add_btn").PerformClick();
                }
                Cad.Control<TextBox>(form, "StartNumber_TextBox").Text = "1";
                Cad.Control<TextBox>(form, "NumberOfUnits_TextBox").Text = units;
                Cad.Control<RadioButton>(form, "FrontRadio").Checked = true;
                Cad.Control<RadioButton>(form, "FullRack_Radio").Checked = true;
                // The name is filled in last, so Enabled is read only after every field holds its
                // value.
                Cad.Control<TextBox>(form, "NameOfPanel_TextBox").Text = name;
                enabled = Cad.Control<Button>(form, "Create_BTN").Enabled;
                // Closing the form instead of clicking lets the command finish without adding
                // blocks, which the units test checks through an empty model space.
                if (enabled) Cad.Control<Button>(form, "Create_BTN").PerformClick(); else form.Close();
            });
            cad.Type("0,0").Command("CREATETERM");
            return enabled;
        }

        [Fact]
        public void CreateTerm_numbers_a_name_with_an_underscore_past_its_existing_blocks()
        {
            using (Cad cad = new Cad())
            {
                cad.Type("A_B_1", "0,0", "").Command("-INSERT");
                // With A_B_1 already present and the two connectors BNC and HDMI, the new blocks
                // become A_B_2 and A_B_3.
                Pasted(cad, "A_B", "1");
                Assert.Equal(new[] { "A_B_1", "A_B_2", "A_B_3" }, cad.ModelSpace<BlockReference>().Select(p => p.Name));
            }
        }

        [Fact]
        public void CreateTerm_keeps_Create_disabled_for_units_that_are_no_number()
        {
            using (Cad cad = new Cad())
            {
                // Pasted returns false only if Create was disabled, and the empty model space
                // shows that closing the dialog placed nothing.
                Assert.False(Pasted(cad, "T1", "\u0661"));
                Assert.Empty(cad.ModelSpace<Entity>());
            }
        }
    }
}
