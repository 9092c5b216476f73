/*
 * Registers the AutoCAD command GetRackInfo, whose only action is to create and show a new
 * Change_Filters object; the class also holds a static block reference and per-instance lists of
 * strings and block references.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices.Core;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.DatabaseServices.Filters;
using System.Diagnostics.CodeAnalysis;
using Autodesk.AutoCAD.Internal;
using System.Drawing;
using Color = Autodesk.AutoCAD.Colors.Color;
using ChangeFilters;

namespace GetRackInfoFinal
{
    public class RackInfoCommands
    {
        /// <summary>
        /// Static, so one value is shared by every instance of this class rather than kept per
        /// command object.
        /// </summary>
        private static BlockReference br;

        /// <summary>
        /// Each run builds a new Change_Filters object rather than reusing an earlier one.
        /// </summary>
        [CommandMethod("GetRackInfo")]
        public void SelectBlock()
        {

            Change_Filters f = new Change_Filters();
            f.Show();
        }

        private List<string> TypeOfSignal = new List<string>();

        private List<BlockReference> SelectedBR = new List<BlockReference>();

        private List<string> TypeOfDrawing = new List<string>();
    }
}
