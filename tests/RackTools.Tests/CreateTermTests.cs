using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;
using CreateTermForm = CreateTerm.CreateTermForm;

namespace RackTools.Tests
{
    public class CreateTermTests
    {
        /// <summary>Fills the dialog as a user would, every field before the name, and clicks Create.</summary>
        static void Create(Cad cad, string point, params string[] connectors)
        {
            bool disabledWithoutName = false;
            cad.Type(point);
            Cad.WhenShown<CreateTermForm>(form =>
            {
                Cad.Control<TextBox>(form, "StartNumber_TextBox").Text = "1";
                Cad.Control<TextBox>(form, "NumberOfUnits_TextBox").Text = "1";
                Cad.Control<RadioButton>(form, "FrontRadio").Checked = true;
                Cad.Control<RadioButton>(form, "FullRack_Radio").Checked = true;
                foreach (string c in connectors)
                {
                    Cad.Control<ListBox>(form, "AllConn_Listbox").SelectedItem = c;
                    Cad.Control<Button>(form, "Add_btn").PerformClick();
                }
                Button create = Cad.Control<Button>(form, "Create_BTN");
                disabledWithoutName = !create.Enabled;
                Cad.Control<TextBox>(form, "NameOfPanel_TextBox").Text = "T1";
                create.PerformClick();
            });
            cad.Command("CREATETERM");
            Assert.True(disabledWithoutName, "Create was enabled with an empty name");
        }

        [Fact]
        public void CreateTerm_places_one_block_a_connector_and_keeps_the_full_description_of_the_name_up_to_date()
        {
            using (Cad cad = new Cad())
            {
                Create(cad, "0,0", "BNC", "HDMI");
                var panels = cad.ModelSpace<BlockReference>();
                Assert.Equal(new[] { "T1_1", "T1_2" }, panels.Select(p => p.Name));
                Assert.Equal(new[] { "BNC", "HDMI" }, panels.Select(p => Cad.Attributes(p)["TYPE"]));
                foreach (BlockReference p in panels)
                {
                    var a = Cad.Attributes(p);
                    Assert.Equal(("T1", "483", "1", "80", "BNC,HDMI,"), (a["TERMNAME"], a["TERMWIDTH"], a["TERMHEIGHT"], a["TERMDEPTH"], a["FULL DESCRIPTION"]));
                    Assert.Equal(new Autodesk.AutoCAD.Geometry.Point3d(0, 0, 0), p.Position);
                }

                Create(cad, "50,0", "VGA");
                panels = cad.ModelSpace<BlockReference>();
                Assert.Equal(new[] { "T1_1", "T1_2", "T1_3" }, panels.Select(p => p.Name));
                Assert.Equal("VGA", Cad.Attributes(panels[2])["TYPE"]);
                Assert.All(panels, p => Assert.Equal("BNC,HDMI,VGA,", Cad.Attributes(p)["FULL DESCRIPTION"]));
            }
        }
    }
}
