/*
 * Checks GETRACKINFO, which redraws library devices with connection lines on their sides, together
 * with the Change_Filters form that picks the signal groups to keep and the place for the new
 * block. Save queues the point, opens that form on the UI thread, ticks the named checkboxes and
 * clicks Save. Side reads back the layers of one side's lines from top to bottom. The cases check
 * a full and a filtered redraw, the copied attributes, and the list of models the library lacks.
 * They also check the row order and the frame height when only some groups are ticked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using ChangeFilters;
using Xunit;

namespace RackTools.Tests
{
    public class GetRackInfoTests
    {
        // The layers of the connection lines drawn on one side of a device block (x = -22 inputs,
        // x = 22 outputs), top row first.
        static string[] Side(BlockReference br, double x)
            => Cad.Definition(br).OfType<Line>().Where(l => l.EndPoint.X == x).OrderByDescending(l => l.EndPoint.Y).Select(l => l.Layer).ToArray();

        static void Save(Cad cad, string point, params string[] ticked)
        {
            cad.Type(point);
            Cad.Ui(() =>
            {
                Change_Filters form = Cad.OpenForm<Change_Filters>();
                // With no boxes ticked every signal is kept, as the first Save in the first test
                // shows.
                foreach (string box in ticked) Cad.Control<CheckBox>(form, box).Checked = true;
                Cad.Control<Button>(form, "Save").PerformClick();
            });
        }

        [Fact]
        public void GetRackInfo_redraws_a_library_device_with_all_or_the_ticked_signals_and_lists_unknown_models()
        {
            // INs holds two VideoD inputs and one LAN input, and OUTs one VideoD output, which the
            // full redraw shows as VideoD, VideoD, LAN on the left and VideoD on the right.
            Cad.Library("Acme", new Cad.Device { Model = "X100", INs = @"VideoD:2_SDI(In\LAN:1_RJ45(Ctrl", OUTs = @"VideoD:1_SDI(Out" });
            using (Cad cad = new Cad())
            {
                cad.InsertDevice("0,0", "SYSNAME=CAM1", "MODEL=Acme X100", "USER=Yes", "IP=cam1.local", "DESCRIPTION=Front");
                cad.InsertDevice("0,50", "SYSNAME=CAM2", "MODEL=Nobody Z9", "USER=Yes");
                cad.Type("ALL");
                cad.Command("GETRACKINFO");

                // CAM2's model is absent from the library, so it is reported as SYSNAME - MODEL
                // and not redrawn, leaving four blocks: the two inserted devices and two redraws
                // of CAM1.
                List<string> unknown = Cad.NotExistedDevices();
                Save(cad, "100,0");
                Assert.Equal(new[] { "CAM2 - Nobody Z9" }, unknown);
                Cad.NotExistedDevices();
                Save(cad, "200,0", "Network");

                List<BlockReference> blocks = cad.ModelSpace<BlockReference>();
                Assert.Equal(4, blocks.Count);
                // The redraws come after the two inserted devices, so index 2 is the unfiltered
                // one and index 3 the one filtered to Network.
                BlockReference all = blocks[2], network = blocks[3];
                foreach (BlockReference br in new[] { all, network })
                {
                    Assert.Equal("CAM1", Cad.Attributes(br)["SYSNAME"]);
                    Assert.Equal("Acme X100", Cad.Attributes(br)["MODEL"]);
                    Assert.Equal("cam1.local", Cad.Attributes(br)["IP"]);
                }
                Assert.Equal(new[] { "VideoD_Conn", "VideoD_Conn", "LAN_Conn" }, Side(all, -22));
                Assert.Equal(new[] { "VideoD_Conn" }, Side(all, 22));
                // Ticking Network keeps only the LAN row, so the right side, which had only
                // VideoD, ends up empty.
                Assert.Equal(new[] { "LAN_Conn" }, Side(network, -22));
                Assert.Empty(Side(network, 22));
            }
        }

        [Fact]
        public void Chosen_keeps_the_ticked_groups_in_order_from_the_top_row_and_sizes_the_frame_to_them()
        {
            Cad.Library("Acme", new Cad.Device { Model = "X200", INs = @"LAN:1_RJ45(Ctrl\VideoD:2_SDI(In\AudioD:4_AES(In", OUTs = @"CTRL:1_RS422(Out\VideoD:1_SDI(Out" });
            using (Cad cad = new Cad())
            {
                cad.InsertDevice("0,0", "SYSNAME=SW1", "MODEL=Acme X200", "USER=Yes");
                cad.Type("ALL");
                cad.Command("GETRACKINFO");
                // With Video and Control ticked, LAN and AudioD drop out, and the two VideoD
                // inputs move up into the top slots at -6 and -10.
                Save(cad, "100,0", "Video", "Control");

                BlockReference br = cad.ModelSpace<BlockReference>()[1];
                Assert.Equal(new[] { "VideoD_Conn", "VideoD_Conn" }, Side(br, -22));
                Assert.Equal(new[] { -6.0, -10.0 }, Cad.Definition(br).OfType<Line>().Where(l => l.EndPoint.X == -22).Select(l => l.EndPoint.Y).OrderByDescending(y => y));
                Assert.Equal(new[] { "CTRL_Conn", "VideoD_Conn" }, Side(br, 22));
                // Two rows: 2 * 4 + 8 = 16, so the frame's bottom is at -14.
                Assert.Equal(-14, Cad.Definition(br).OfType<Line>().Where(l => l.Layer == "Device_Border").Min(l => l.StartPoint.Y));
            }
        }
    }
}
