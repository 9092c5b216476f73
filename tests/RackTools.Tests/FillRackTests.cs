/*
 * Checks FILLRACK, which copies selected device and panel blocks into the views of a drawn rack
 * and writes the rack, unit and view into the source block's LOCATION. Each test registers a
 * library device with Cad.Library, draws rack R1, and inserts a device. It then runs FILLRACK on a
 * selection of handles with a start unit and ticked views. Copies picks out the placed copies by
 * their RACK attribute and measures the lines of each, and AssertOutline checks that outline
 * against the 1:10 scale and the unit. The cases cover all three views, devices the library lacks,
 * a locked border layer, and a term panel with a device stacked above it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using FillRackForm = FillRack.FillRackForm;

namespace RackTools.Tests
{
    public class FillRackTests
    {
        /// <summary>Rack R1, 42 units, in front (at 0,0), rear (100,0) and side (200,0) views.</summary>
        static void DrawRack(Cad cad) => cad.Type("0,0", "100,0", "200,0").DrawRack("Front", "Rear", "Side");

        /// <summary>FILLRACK on the typed selection: R1, the start unit and the views ticked, then Add.</summary>
        static void FillRack(Cad cad, string selection, string unit, params string[] views)
        {
            // The selection is queued before the handler and the command, as one string of
            // space-separated handles when there are several.
            cad.Type(selection);
            Cad.WhenShown<FillRackForm>(form =>
            {
                // R1 is picked by its listed name, and each view checkbox is found as the view
                // name followed by OfRack.
                Cad.Control<ListBox>(form, "ListOfRacks_Listbox").SelectedItem = "R1";
                Cad.Control<TextBox>(form, "StartUnit").Text = unit;
                foreach (string view in views) Cad.Control<CheckBox>(form, view + "OfRack").Checked = true;
                Cad.Control<Button>(form, "Add").PerformClick();
            });
            cad.Command("FILLRACK");
        }

        /// <summary>The copies FILLRACK placed (they carry RACK) with the outline of each, lines on RackDeviceBorder.</summary>
        static List<(Dictionary<string, string> Attributes, Extents3d Outline)> Copies(Cad cad)
            => cad.ModelSpace<BlockReference>().Where(b => Cad.Attributes(b).ContainsKey("RACK")).Select(b =>
            {
                List<Line> lines = Cad.Definition(b).OfType<Line>().ToList();
                // Every line of a copy must be on RackDeviceBorder, so the outline built below is
                // the device frame and nothing else.
                Assert.Equal(new[] { "RackDeviceBorder" }, lines.Select(l => l.Layer).Distinct());
                // The extents start from the first line and grow over all of them; a copy with no
                // lines would throw at lines[0].
                Extents3d e = lines[0].GeometricExtents;
                foreach (Line l in lines) e.AddExtents(l.GeometricExtents);
                return (Cad.Attributes(b), e);
            }).ToList();

        /// <summary>An outline of the given size (mm on the 1:10 scale) from the bottom of the unit up,
        /// its left edge at x; the stand-in's text extents shift it by less than a millimetre.</summary>
        static void AssertOutline(Extents3d e, double x, int unit, double width, double height)
        {
            // Sizes are given in millimetres and divided by 10 before comparing within 0.001, e.g.
            // 483 becomes 48.3.
            Assert.Equal(width / 10, e.MaxPoint.X - e.MinPoint.X, 0.001);
            Assert.Equal(height / 10, e.MaxPoint.Y - e.MinPoint.Y, 0.001);
            Assert.Equal(x, e.MinPoint.X, 1.0);
            // The rack's 42 units of 4.4 each put the bottom of unit 1 at -184.8; unit 5 starts 4
            // * 4.4 = 17.6 higher, at -167.2.
            Assert.Equal(-184.8 + (unit - 1) * 4.4, e.MinPoint.Y, 0.1);
        }

        /// <summary>
        /// Finds the source block by its handle string and reads the LOCATION that FILLRACK wrote
        /// into it.
        /// </summary>
        static string Location(Cad cad, string handle) => Cad.Attributes(cad.ModelSpace<BlockReference>().Single(b => b.Handle.ToString() == handle))["LOCATION"];

        /// <summary>
        /// LOCATION starts empty so each test can see FILLRACK fill it in; the returned handle
        /// serves as the selection.
        /// </summary>
        static string InsertCam1(Cad cad) => cad.InsertDevice("300,0", "SYSNAME=CAM1", "MODEL=Acme X100", "USER=Yes", "LOCATION=");

        [Fact]
        public void FillRack_places_a_device_in_the_front_and_side_views_and_again_in_the_rear_view()
        {
            Cad.Library("Acme", new Cad.Device { Model = "X100", Width = 483, Height = 44, Depth = 300 });
            using (Cad cad = new Cad())
            {
                DrawRack(cad);
                string cam1 = InsertCam1(cad);

                // Front and side give two copies. The front outline's left edge is at -24.15, half
                // of 48.3 left of the front view at 0. The side copy starts at 170, half of the
                // 60-wide side view left of 200.
                FillRack(cad, cam1, "5", "Front", "Side");
                var copies = Copies(cad);
                Assert.Equal(2, copies.Count);
                Assert.All(copies, c => Assert.Equal(("CAM1", "Acme X100"), (c.Attributes["SYSNAME"], c.Attributes["MODEL"])));
                AssertOutline(copies[0].Outline, -24.15, 5, 483, 44);
                AssertOutline(copies[1].Outline, 170, 5, 300, 44);
                Assert.Equal("R1, Unit 5, FRONT", Location(cad, cam1));

                // A new run with only Rear leaves a single copy, so the front and side copies from
                // before are gone. Its left edge is 100 - 24.15 = 75.85, and LOCATION now names
                // REAR.
                FillRack(cad, cam1, "5", "Rear");
                copies = Copies(cad);
                Assert.Single(copies);
                AssertOutline(copies[0].Outline, 75.85, 5, 483, 44);
                Assert.Equal("R1, Unit 5, REAR", Location(cad, cam1));
            }
        }

        [Fact]
        public void FillRack_skips_the_devices_that_the_library_lacks_and_places_the_rest()
        {
            Cad.Library("Acme", new Cad.Device { Model = "X100", Width = 483, Height = 44, Depth = 300 });
            File.Delete(Path.Combine(Path.GetFullPath(@"C:\Users\Public\SharedLibrary\"), "Nobody.xml")); // no library of that maker
            using (Cad cad = new Cad())
            {
                DrawRack(cad);
                string cam2 = cad.InsertDevice("300,50", "SYSNAME=CAM2", "MODEL=Nobody Z9", "USER=Yes", "LOCATION=");
                string cam3 = cad.InsertDevice("300,100", "SYSNAME=CAM3", "MODEL=Acme X999", "USER=Yes", "LOCATION=");
                string cam1 = InsertCam1(cad);
                List<string> missing = new List<string>();
                System.Action<CreateTerm.ErrorInformation> close = f => { missing.Add(f.Controls["label1"].Text); f.Close(); };
                // The first ErrorInformation handler registers the same close action again, so the
                // second error dialog is caught too, and each dialog's label text is recorded.
                Cad.WhenShown<CreateTerm.ErrorInformation>(f => { close(f); Cad.WhenShown(close); });
                // CAM1 comes after both devices the library lacks, so placing it shows that the
                // command carries on past the missing ones.
                FillRack(cad, cam2 + " " + cam3 + " " + cam1, "5", "Front");
                Assert.Equal(new[] { "CAM2 - Nobody Z9 is not in the library", "CAM3 - Acme X999 is not in the library" }, missing);
                Assert.Equal(new[] { "CAM1" }, Copies(cad).Select(c => c.Attributes["SYSNAME"]));
                Assert.Equal("R1, Unit 5, FRONT", Location(cad, cam1));
            }
        }

        [Fact]
        public void FillRack_works_with_the_rack_frame_on_a_locked_layer()
        {
            Cad.Library("Acme", new Cad.Device { Model = "X100", Width = 483, Height = 44, Depth = 300 });
            using (Cad cad = new Cad())
            {
                DrawRack(cad);
                ((LayerTableRecord)((LayerTable)cad.Doc.Database.LayerTableId.GetObject(OpenMode.ForRead))["RackBorder"].GetObject(OpenMode.ForWrite)).IsLocked = true;
                string cam1 = InsertCam1(cad);
                // Two runs on the same device with the border layer locked still leave exactly one
                // copy and the expected LOCATION.
                FillRack(cad, cam1, "5", "Front");
                FillRack(cad, cam1, "5", "Front");
                Assert.Single(Copies(cad));
                Assert.Equal("R1, Unit 5, FRONT", Location(cad, cam1));
            }
        }

        [Fact]
        public void FillRack_takes_a_panel_outline_from_its_attributes_stacks_the_next_device_and_needs_a_start_unit()
        {
            Cad.Library("Acme", new Cad.Device { Model = "X100", Width = 483, Height = 44, Depth = 300 });
            using (Cad cad = new Cad())
            {
                DrawRack(cad);
                // A two-unit 10-inch term panel, whose handle is taken from the last block in
                // model space.
                cad.CreateTerm("400,0", "2", "10-Inch", "BNC");
                string t1 = cad.ModelSpace<BlockReference>().Last().Handle.ToString();
                string cam1 = InsertCam1(cad);

                bool disabledWithoutUnit = false;
                cad.Type(t1 + " " + cam1);
                Cad.WhenShown<FillRackForm>(form =>
                {
                    Cad.Control<CheckBox>(form, "FrontOfRack").Checked = true;
                    // Add is read with Front ticked but before any start unit is typed, to check
                    // it is disabled without one; no rack is picked from the list in this test.
                    disabledWithoutUnit = !Cad.Control<Button>(form, "Add").Enabled;
                    Cad.Control<TextBox>(form, "StartUnit").Text = "2";
                    Cad.Control<Button>(form, "Add").PerformClick();
                });
                cad.Command("FILLRACK");
                Assert.True(disabledWithoutUnit, "Add was enabled without a start unit");

                // T1: 2 units of a 10-inch panel from unit 2; CAM1 on top of it from unit 4.
                var copies = Copies(cad);
                Assert.Equal(new[] { "T1", "CAM1" }, copies.Select(c => c.Attributes.ContainsKey("TERMNAME") ? c.Attributes["TERMNAME"] : c.Attributes["SYSNAME"]));
                // T1's outline is 254 by 88, taken from its attributes, starting at unit 2; CAM1
                // starts at unit 4, the first unit above T1's two.
                AssertOutline(copies[0].Outline, -24.15, 2, 254, 88);
                AssertOutline(copies[1].Outline, -24.15, 4, 483, 44);
                Assert.Equal(("R1, Unit 2, FRONT", "R1, Unit 4, FRONT"), (Location(cad, t1), Location(cad, cam1)));
            }
        }
    }
}
