/*
 * Shows a WinForms dialog inside AutoCAD that collects a rack name, a unit count, a depth and a
 * width, and passes them to the RackFront, RackRear or RackSide classes to draw one view of the
 * rack. Before the form is built, it makes sure seven named layers exist in the active drawing,
 * each checked in its own locked transaction. The three view buttons stay disabled until every
 * input parses, and each text or width change checks them again. A click converts the depth to
 * millimetres, divides by ten and picks the width. When the unique-name box is ticked, the click
 * also scans model-space block references through FindExistedNames, to refuse a duplicate view or
 * to borrow size and depth from another view of the same rack. The form hides during the drawing
 * call and shows again afterward.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using AttributeCollection = Autodesk.AutoCAD.DatabaseServices.AttributeCollection;

namespace DrawRack
{
    public class DrawRack : Form
    {
        /// <summary>
        /// Passed unchanged as the UnitSize argument to every RackFront, RackRear and RackSide
        /// constructor; nothing here scales or changes it.
        /// </summary>
        readonly private static double UnitSize = 4.4;
        /// <summary>
        /// Static, so all instances share it. Front_Click and Rear_Click set it from the width
        /// radios just before use; Side_Click leaves it alone and passes its own local width
        /// instead.
        /// </summary>
        private static double RackWidth;
        private static string NameOfRack;
        bool forFindExistedNames = false;
        /// <summary>
        /// Standard designer disposal; components is never assigned in this class, so only
        /// base.Dispose does any work.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The three view buttons start enabled from the designer, so the constructor disables
        /// them. After that only the SetButton methods turn them on, and all three move together
        /// because every change handler calls all three.
        /// </summary>
        internal Button Side;
        internal Button Rear;
        internal Button Front;
        internal TextBox RackName_Textbox;
        internal Label RackName;
        internal TextBox Quantity_Textbox;
        internal Label Quantity;
        internal Label RackDepth;
        internal TextBox RackDepth_Textbox;

        #region CREATE LAYERS
        /// <summary>
        /// Needs an open drawing, because MdiActiveDocument is used with no null check. Each layer
        /// name gets its own document lock and transaction. The layer table is opened for read and
        /// upgraded to write only when the name is missing, so an existing layer is left untouched
        /// and its transaction ends without Commit.
        /// </summary>
        public DrawRack()
        {
            List<string> listOfLayer = new List<string>();
            listOfLayer.Add("RackBorder");
            listOfLayer.Add("RackUnits");
            listOfLayer.Add("RackName");
            listOfLayer.Add("RackLines");
            listOfLayer.Add("RackProperties");
            listOfLayer.Add("RackDeviceBorder");
            listOfLayer.Add("RackDeviceSysname");

            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            int i = 0;
            while (i < listOfLayer.Count())
            {
                using (doc.LockDocument())
                {
                    Transaction acTrans = doc.Database.TransactionManager.StartTransaction();
                    using (acTrans)
                    {
                        Autodesk.AutoCAD.DatabaseServices.LayerTable myLayerTable = (Autodesk.AutoCAD.DatabaseServices.LayerTable)acTrans.GetObject(db.LayerTableId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                        // Has looks the layer up by name, so opening the form again in the same
                        // drawing adds no second copy of a layer.
                        if (!myLayerTable.Has(listOfLayer.ElementAt(i)))
                        {
                            Autodesk.AutoCAD.DatabaseServices.LayerTableRecord myLayerTableRecord = new Autodesk.AutoCAD.DatabaseServices.LayerTableRecord();
                            myLayerTableRecord.Name = listOfLayer.ElementAt(i);

                            // UpgradeOpen switches the table from read to write so Add is allowed;
                            // AddNewlyCreatedDBObject then ties the new record to the transaction
                            // so Commit saves it.
                            myLayerTable.UpgradeOpen();
                            Autodesk.AutoCAD.DatabaseServices.ObjectId lyrId = myLayerTable.Add(myLayerTableRecord);

                            acTrans.AddNewlyCreatedDBObject(myLayerTableRecord, true);
                            acTrans.Commit();
                        }
                    }
                }
                i += 1;
            }
            // The controls exist only after InitializeComponent, so the button and radio settings
            // below must follow it. Checking mm_RBTN makes millimetres the default depth unit,
            // which inchesToMm then passes through unchanged.
            InitializeComponent();
            Front.Enabled = false;
            Side.Enabled = false;
            Rear.Enabled = false;
            mm_RBTN.Checked = true;
        }
        #endregion

        #region inchesToMm
        /// <summary>
        /// Reads inches_RBTN and RackDepth_Textbox directly and returns text, which each button
        /// handler parses again. In millimetre mode the box text comes back exactly as typed, so
        /// 600 stays "600".
        /// </summary>
        private string inchesToMm()
        {
            string RackDepth_mm = "";
            if (inches_RBTN.Checked == true)
            {
                // Multiplies by 25.4, so the number typed in inches becomes millimetres; 30 in
                // gives 762.0. The view buttons stay disabled while the text does not parse as a
                // number.
                RackDepth_mm = (Math.Round(Convert.ToDouble(RackDepth_Textbox.Text) * 25.4, 1)).ToString();
            }
            else
            {
                RackDepth_mm = RackDepth_Textbox.Text;
            }
            return RackDepth_mm;
        }

        #endregion

        #region CHECK EXISTED RACK NAMES
        /// <summary>
        /// Runs three separate read-only scans of model space, one per view name, each in its own
        /// transaction under one document lock. A block reference matches when one of its
        /// attributes has tag RACKNAME with text equal to the name box, and one has tag RACKVIEW
        /// with text equal to that pass's view. Both comparisons are exact and case-sensitive. The
        /// first view only reports a match; the second and third also return the SIZE and DEPTH
        /// attribute text of the first matching block.
        /// </summary>
        public void FindExistedNames(string RackSide1, string RackSide2, string RackSide3,
                                out bool RNs1, out bool RVs1,
                                out bool RNs2, out bool RVs2, out string RNs2_SIZE, out string RNs2_DEPTH,
                                out bool RNs3, out bool RVs3, out string RNs3_SIZE, out string RNs3_DEPTH)
        {

            // Every out value starts false or empty, so a drawing with no block references, or
            // with no match, reports no match for all three views.
            RNs1 = false;
            RVs1 = false;

            RNs2 = false;
            RVs2 = false;

            RNs3 = false;
            RVs3 = false;

            RNs2_SIZE = "";
            RNs3_SIZE = "";

            RNs2_DEPTH = "";
            RNs3_DEPTH = "";

            Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;
            Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
            // The name comes from the form's text box, not from a parameter, so the search always
            // uses whatever the box holds at the moment of the call.
            string RackName_Textbox2 = RackName_Textbox.Text;
            using (doc.LockDocument())
            {

                using (Transaction acTrans = db.TransactionManager.StartTransaction())
                {
                    // Open Model space for read.
                    BlockTable acBlkTbl;
                    acBlkTbl = (BlockTable)acTrans.GetObject(db.BlockTableId, OpenMode.ForRead);

                    BlockTableRecord acBlkTblRec;
                    acBlkTblRec = acTrans.GetObject(acBlkTbl[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace],
                                                    OpenMode.ForRead) as BlockTableRecord;

                    foreach (ObjectId asObjId in acBlkTblRec)
                    {
                        Entity ent = null;
                        ent = acTrans.GetObject(asObjId, OpenMode.ForRead) as Entity;

                        // Only block references carry attribute references; every other entity in
                        // model space is skipped.
                        if (ent is BlockReference)
                        {
                            bool Name = false;
                            bool View = false;

                            BlockReference acBlkRef;
                            acBlkRef = (BlockReference)acTrans.GetObject(asObjId, OpenMode.ForRead);

                            AttributeCollection acAtrCol;
                            acAtrCol = acBlkRef.AttributeCollection;

                            foreach (ObjectId asObjId2 in acAtrCol)
                            {
                                DBObject acAtrObj;
                                AttributeReference acAtrRef;

                                acAtrObj = acTrans.GetObject(asObjId2, OpenMode.ForRead);

                                acAtrRef = (Autodesk.AutoCAD.DatabaseServices.AttributeReference)acAtrObj;

                                // The non-short-circuit & evaluates both sides. Name and View are
                                // only ever set to true inside this loop, so attribute order does
                                // not matter, and a block with several RACKNAME attributes matches
                                // if any one of them does.
                                if (acAtrRef.Tag.Equals("RACKNAME") & acAtrRef.TextString.Equals(RackName_Textbox2))
                                {
                                    Name = true;
                                }
                                if (acAtrRef.Tag.Equals("RACKVIEW") & acAtrRef.TextString.Equals(RackSide1))
                                {
                                    View = true;
                                }
                            }

                            // RNs1 and RVs1 are overwritten at every block reference. Without a
                            // full match they end up holding the partial result of the last block
                            // scanned, for example name true and view false. The callers act only
                            // when both are true.
                            if (Name & View)
                            {
                                RNs1 = Name;
                                RVs1 = View;
                                break;
                            }
                            else
                            {
                                RNs1 = Name;
                                RVs1 = View;
                            }
                        }
                    }
                    // Nothing was opened for write, so Commit changes nothing in the drawing; it
                    // just ends the transaction.
                    acTrans.Commit();
                }
                using (Transaction acTrans = db.TransactionManager.StartTransaction())
                {
                    // Open Model space for read.
                    BlockTable acBlkTbl;
                    acBlkTbl = (BlockTable)acTrans.GetObject(db.BlockTableId, OpenMode.ForRead);

                    BlockTableRecord acBlkTblRec;
                    acBlkTblRec = acTrans.GetObject(acBlkTbl[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace],
                                                    OpenMode.ForRead) as BlockTableRecord;

                    foreach (ObjectId asObjId in acBlkTblRec)
                    {
                        Entity ent = null;
                        ent = acTrans.GetObject(asObjId, OpenMode.ForRead) as Entity;

                        if (ent is BlockReference)
                        {
                            bool Name = false;
                            bool View = false;

                            string SIZE = "";
                            string DEPTH = "";

                            BlockReference acBlkRef;
                            acBlkRef = (BlockReference)acTrans.GetObject(asObjId, OpenMode.ForRead);

                            AttributeCollection acAtrCol;
                            acAtrCol = acBlkRef.AttributeCollection;

                            foreach (ObjectId asObjId2 in acAtrCol)
                            {
                                DBObject acAtrObj;
                                AttributeReference acAtrRef;

                                acAtrObj = acTrans.GetObject(asObjId2, OpenMode.ForRead);

                                acAtrRef = (Autodesk.AutoCAD.DatabaseServices.AttributeReference)acAtrObj;

                                if (acAtrRef.Tag.Equals("RACKNAME") & acAtrRef.TextString.Equals(RackName_Textbox2))
                                {
                                    Name = true;
                                }
                                if (acAtrRef.Tag.Equals("RACKVIEW") & acAtrRef.TextString.Equals(RackSide2))
                                {
                                    View = true;
                                }
                                // If a block has more than one SIZE or DEPTH attribute, the last
                                // one in the collection wins. These values are read from every
                                // block reference but copied out only on a full match.
                                if (acAtrRef.Tag.Equals("SIZE"))
                                {
                                    SIZE = acAtrRef.TextString;
                                }
                                if (acAtrRef.Tag.Equals("DEPTH"))
                                {
                                    DEPTH = acAtrRef.TextString;
                                }

                            }
                            // Unlike the first pass, the out values are set only on a full match,
                            // so otherwise they stay false and empty. The break keeps the first
                            // matching block in model-space order.
                            if (Name & View)
                            {
                                RNs2 = Name;
                                RVs2 = View;

                                RNs2_SIZE = SIZE;
                                RNs2_DEPTH = DEPTH;
                                break;
                            }
                        }
                    }
                    acTrans.Commit();
                }
                // Same as the second pass, but matches RackSide3 and fills the RNs3 outputs.
                using (Transaction acTrans = db.TransactionManager.StartTransaction())
                {
                    // Open Model space for read.
                    BlockTable acBlkTbl;
                    acBlkTbl = (BlockTable)acTrans.GetObject(db.BlockTableId, OpenMode.ForRead);

                    BlockTableRecord acBlkTblRec;
                    acBlkTblRec = acTrans.GetObject(acBlkTbl[Autodesk.AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace],
                                                    OpenMode.ForRead) as BlockTableRecord;

                    foreach (ObjectId asObjId in acBlkTblRec)
                    {
                        Entity ent = null;
                        ent = acTrans.GetObject(asObjId, OpenMode.ForRead) as Entity;

                        if (ent is BlockReference)
                        {
                            bool Name = false;
                            bool View = false;

                            string SIZE = "";
                            string DEPTH = "";

                            BlockReference acBlkRef;
                            acBlkRef = (BlockReference)acTrans.GetObject(asObjId, OpenMode.ForRead);

                            AttributeCollection acAtrCol;
                            acAtrCol = acBlkRef.AttributeCollection;

                            foreach (ObjectId asObjId2 in acAtrCol)
                            {
                                DBObject acAtrObj;
                                AttributeReference acAtrRef;

                                acAtrObj = acTrans.GetObject(asObjId2, OpenMode.ForRead);

                                acAtrRef = (Autodesk.AutoCAD.DatabaseServices.AttributeReference)acAtrObj;

                                if (acAtrRef.Tag.Equals("RACKNAME") & acAtrRef.TextString.Equals(RackName_Textbox2))
                                {
                                    Name = true;
                                }
                                if (acAtrRef.Tag.Equals("RACKVIEW") & acAtrRef.TextString.Equals(RackSide3))
                                {
                                    View = true;
                                }
                                if (acAtrRef.Tag.Equals("SIZE"))
                                {
                                    SIZE = acAtrRef.TextString;
                                }
                                if (acAtrRef.Tag.Equals("DEPTH"))
                                {
                                    DEPTH = acAtrRef.TextString;
                                }
                            }
                            if (Name & View)
                            {
                                RNs3 = Name;
                                RVs3 = View;

                                RNs3_SIZE = SIZE;
                                RNs3_DEPTH = DEPTH;
                                break;
                            }
                        }
                    }
                    acTrans.Commit();
                }
            }
        }

        #endregion
        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {

        }
        #region BUTTONS
        /// <summary>
        /// Runs only while the buttons are enabled. It reads the inputs, derives the depth, sets
        /// the width, then optionally looks up existing views. A block that already shows this view
        /// under this name stops the drawing with a warning. Otherwise a match on the second view
        /// wins over the third, and with no match, or with the check box cleared, the typed values
        /// are used.
        /// </summary>
        private void Front_Click(object sender, System.EventArgs e)
        {
            // Hide comes before any drawing call, and Show at the end brings the dialog back for
            // the next view.
            Hide();

            bool InchSelect = inches_RBTN.Checked;
            string RackName_Textbox2 = RackName_Textbox.Text;
            // The unit box has MaxLength 3 and accepts digits only, so typed values run from 0 to
            // 999. An empty or non-numeric box cannot reach here because the buttons stay disabled.
            double Quantity_Textbox2 = Convert.ToDouble(Quantity_Textbox.Text);
            string RackDepth_Textbox2 = RackDepth_Textbox.Text;

            string RackDepth_mm = inchesToMm();

            // Divides the millimetre depth by ten and rounds to a whole number with Math.Round's
            // default round-half-to-even. For example, 762 gives 76.2 then 76, 765 gives 76.5 then
            // 76, and 775 gives 77.5 then 78. In inch mode, 30 in arrives here as 762 and becomes
            // 76.
            double Rack_Depth = Math.Round(Convert.ToDouble(RackDepth_mm) / 10);

            // The width follows the width radio: 48.3 for the one labelled 19-Inch and 25.4 for
            // the one labelled 10-Inch. The enable check makes sure one of them is checked.
            if (FullRack_Radio.Checked == true)
            {
                RackWidth = 48.3;
            }
            else
            {
                RackWidth = 25.4;
            }

            // With the box cleared, the lookup is skipped, and the same view can be drawn again
            // under an existing name.
            if (RackName_CheckBox.Checked == true)
            {
                bool RNs1, RVs1, RNs2, RVs2, RNs3, RVs3;
                string RNs2_SIZE, RNs3_SIZE, RNs2_DEPTH, RNs3_DEPTH;
                // The first argument is the view being drawn; the other two are the views whose
                // size and depth may be borrowed, in order of preference.
                FindExistedNames("FRONT", "REAR", "SIDE", out RNs1, out RVs1, out RNs2, out RVs2, out RNs2_SIZE, out RNs2_DEPTH, out RNs3, out RVs3, out RNs3_SIZE, out RNs3_DEPTH);
                if (RNs1 & RVs1)
                {
                    MessageBox.Show("Front View of " + RackName_Textbox2 + " already exists in your drawing. Please, choose another Rack Name or Rack View.", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (RNs2 & RVs2)
                {
                    // Reuses the SIZE and DEPTH attribute text of the matching view, so every view
                    // of one rack name keeps the same height. Rack_Depth was already worked out
                    // from the text box, though, and is passed on unchanged. Throws when SIZE is
                    // empty or not a number. The DEPTH text already carries its own inch mark, if
                    // any, so no second one is added.
                    Quantity_Textbox2 = Convert.ToDouble(RNs2_SIZE);
                    RackDepth_Textbox2 = RNs2_DEPTH;
                    InchSelect = false;
                    // The created object is not stored; any effect comes from the RackFront
                    // constructor itself.
                    RackFront aa = new RackFront(Quantity_Textbox2, RackName_Textbox2, UnitSize, RackWidth, Rack_Depth, InchSelect, RackDepth_Textbox2);
                }
                else if (RNs3 & RVs3)
                {
                    Quantity_Textbox2 = Convert.ToDouble(RNs3_SIZE);
                    RackDepth_Textbox2 = RNs3_DEPTH;
                    InchSelect = false;
                    RackFront aa = new RackFront(Quantity_Textbox2, RackName_Textbox2, UnitSize, RackWidth, Rack_Depth, InchSelect, RackDepth_Textbox2);
                }
                else
                {
                    // No other view of this name exists, so the typed unit count, depth text and
                    // unit choice are used as entered.
                    RackFront aa = new RackFront(Quantity_Textbox2, RackName_Textbox2, UnitSize, RackWidth, Rack_Depth, InchSelect, RackDepth_Textbox2);
                }
            }
            else
            {
                RackFront aa = new RackFront(Quantity_Textbox2, RackName_Textbox2, UnitSize, RackWidth, Rack_Depth, InchSelect, RackDepth_Textbox2);
            }
            this.Show();
        }

        /// <summary>
        /// Same flow as Front_Click, with REAR as the view being checked and FRONT then SIDE as the
        /// views to borrow from, drawing through RackRear.
        /// </summary>
        private void Rear_Click(object sender, System.EventArgs e)
        {
            Hide();

            bool InchSelect = inches_RBTN.Checked;
            string RackName_Textbox2 = RackName_Textbox.Text;
            double Quantity_Textbox2 = Convert.ToDouble(Quantity_Textbox.Text);
            string RackDepth_Textbox2 = RackDepth_Textbox.Text;

            string RackDepth_mm = inchesToMm();

            double Rack_Depth = Math.Round(Convert.ToDouble(RackDepth_mm) / 10);
            if (FullRack_Radio.Checked == true)
            {
                RackWidth = 48.3;
            }
            else
            {
                RackWidth = 25.4;
            }

            if (RackName_CheckBox.Checked == true)
            {
                bool RNs1, RVs1, RNs2, RVs2, RNs3, RVs3;
                string RNs2_SIZE, RNs3_SIZE, RNs2_DEPTH, RNs3_DEPTH;
                FindExistedNames("REAR", "FRONT", "SIDE", out RNs1, out RVs1, out RNs2, out RVs2, out RNs2_SIZE, out RNs2_DEPTH, out RNs3, out RVs3, out RNs3_SIZE, out RNs3_DEPTH);
                if (RNs1 & RVs1)
                {
                    MessageBox.Show("Rear View of " + RackName_Textbox2 + " already exists in your drawing. Please, choose another Rack Name or Rack View.", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (RNs2 & RVs2)
                {
                    Quantity_Textbox2 = Convert.ToDouble(RNs2_SIZE);
                    RackDepth_Textbox2 = RNs2_DEPTH;
                    InchSelect = false;
                    // As in Front_Click, the borrowed SIZE replaces the unit count, while
                    // Rack_Depth still comes from the depth box.
                    RackRear aa = new RackRear(Quantity_Textbox2, RackName_Textbox2, UnitSize, RackWidth, Rack_Depth, InchSelect, RackDepth_Textbox2);
                }
                else if (RNs3 & RVs3)
                {
                    Quantity_Textbox2 = Convert.ToDouble(RNs3_SIZE);
                    RackDepth_Textbox2 = RNs3_DEPTH;
                    InchSelect = false;
                    RackRear aa = new RackRear(Quantity_Textbox2, RackName_Textbox2, UnitSize, RackWidth, Rack_Depth, InchSelect, RackDepth_Textbox2);
                }
                else
                {
                    RackRear aa = new RackRear(Quantity_Textbox2, RackName_Textbox2, UnitSize, RackWidth, Rack_Depth, InchSelect, RackDepth_Textbox2);
                }
            }
            else
            {
                RackRear aa = new RackRear(Quantity_Textbox2, RackName_Textbox2, UnitSize, RackWidth, Rack_Depth, InchSelect, RackDepth_Textbox2);
            }
            this.Show();
        }

        /// <summary>
        /// Same flow as Front_Click, with SIDE checked first and FRONT then REAR to borrow from,
        /// drawing through RackSide.
        /// </summary>
        private void Side_Click(object sender, System.EventArgs e)
        {
            Hide();

            bool InchSelect = inches_RBTN.Checked;
            string RackName_Textbox2 = RackName_Textbox.Text;
            double Quantity_Textbox2 = Convert.ToDouble(Quantity_Textbox.Text);
            string RackDepth_Textbox2 = RackDepth_Textbox.Text;

            string RackDepth_mm = inchesToMm();

            double Rack_Depth = Math.Round(Convert.ToDouble(RackDepth_mm) / 10);
            // The side view is as wide as the rack is deep, so the width passed is the rounded
            // depth; 762 mm gives 76 for both. The width radios and the static RackWidth are
            // ignored here, although a width radio must still be checked for the button to enable.
            double Rack_Width = Rack_Depth;

            if (RackName_CheckBox.Checked == true)
            {
                bool RNs1, RVs1, RNs2, RVs2, RNs3, RVs3;
                string RNs2_SIZE, RNs3_SIZE, RNs2_DEPTH, RNs3_DEPTH;
                FindExistedNames("SIDE", "FRONT", "REAR", out RNs1, out RVs1, out RNs2, out RVs2, out RNs2_SIZE, out RNs2_DEPTH, out RNs3, out RVs3, out RNs3_SIZE, out RNs3_DEPTH);
                if (RNs1 & RVs1)
                {
                    MessageBox.Show("Side View of " + RackName_Textbox2 + " already exists in your drawing. Please, choose another Rack Name or Rack View.", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (RNs2 & RVs2)
                {
                    Quantity_Textbox2 = Convert.ToDouble(RNs2_SIZE);
                    RackDepth_Textbox2 = RNs2_DEPTH;
                    InchSelect = false;
                    // The borrowed SIZE replaces the unit count, but Rack_Width and Rack_Depth
                    // were already computed from the depth box, not from the borrowed DEPTH text.
                    RackSide aa = new RackSide(Quantity_Textbox2, RackName_Textbox2, UnitSize, Rack_Width, Rack_Depth, InchSelect, RackDepth_Textbox2);
                }
                else if (RNs3 & RVs3)
                {
                    Quantity_Textbox2 = Convert.ToDouble(RNs3_SIZE);
                    RackDepth_Textbox2 = RNs3_DEPTH;
                    InchSelect = false;
                    RackSide aa = new RackSide(Quantity_Textbox2, RackName_Textbox2, UnitSize, Rack_Width, Rack_Depth, InchSelect, RackDepth_Textbox2);
                }
                else
                {
                    RackSide aa = new RackSide(Quantity_Textbox2, RackName_Textbox2, UnitSize, Rack_Width, Rack_Depth, InchSelect, RackDepth_Textbox2);
                }
            }
            else
            {
                RackSide aa = new RackSide(Quantity_Textbox2, RackName_Textbox2, UnitSize, Rack_Width, Rack_Depth, InchSelect, RackDepth_Textbox2);
            }
            this.Show();
        } 
        #endregion

        #region RackTextBox Changed
        /// <summary>
        /// Every input that the SetButton methods read has a TextChanged or CheckedChanged handler
        /// that calls all three. The mm and inches radios have none, because the unit does not
        /// affect whether the inputs parse.
        /// </summary>
        private void RackDepth_Textbox_TextChanged(object sender, EventArgs e)
        {
            SetButtonFront();
            SetButtonSide();
            SetButtonRear();
        }
        /// <summary>
        /// Control characters pass so that Backspace works. This also lets Ctrl+V through, so
        /// pasted text is not filtered here and is checked only by the TryParse in the SetButton
        /// methods.
        /// </summary>
        private void Quantity_Textbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// 46 is the '.' character, which allows a decimal point; with MaxLength 4, the box holds
        /// values such as 1200 or 30.5.
        /// </summary>
        private void RackDepth_Textbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != 46)
            {
                e.Handled = true;
            }
        }
        private void SetButtonFront()
        {
            // Nothing checks that the values are in range: quantity "0" passes here and draws an
            // empty rack. Text that is not a number, such as depth "." or "1.2.3", which the key
            // filter lets through, keeps the buttons disabled. The width check is needed because
            // neither width radio starts out checked.
            bool readyface = (RackName_Textbox.Text != "" && double.TryParse(Quantity_Textbox.Text, out _) && double.TryParse(RackDepth_Textbox.Text, out _) && (FullRack_Radio.Checked == true || HalfRack_Radio.Checked == true));
            Front.Enabled = (readyface);
        }
        /// <summary>
        /// Same test as SetButtonFront, so the three buttons are always enabled or disabled
        /// together.
        /// </summary>
        private void SetButtonSide()
        {
            bool readyface = (RackName_Textbox.Text != "" && double.TryParse(Quantity_Textbox.Text, out _) && double.TryParse(RackDepth_Textbox.Text, out _) && (FullRack_Radio.Checked == true || HalfRack_Radio.Checked == true));
            Side.Enabled = (readyface);
        }
        private void SetButtonRear()
        {
            bool readyface = (RackName_Textbox.Text != "" && double.TryParse(Quantity_Textbox.Text, out _) && double.TryParse(RackDepth_Textbox.Text, out _) && (FullRack_Radio.Checked == true || HalfRack_Radio.Checked == true));
            Rear.Enabled = (readyface);
        }
        private void RackName_Textbox_TextChanged(object sender, EventArgs e)
        {
            SetButtonFront();
            SetButtonSide();
            SetButtonRear();
        }
        private void Quantity_Textbox_TextChanged(object sender, EventArgs e)
        {
            SetButtonFront();
            SetButtonSide();
            SetButtonRear();
        }
        private void FullRack_Radio_CheckedChanged(object sender, EventArgs e)
        {
            SetButtonFront();
            SetButtonSide();
            SetButtonRear();
        }
        private void HalfRack_Radio_CheckedChanged(object sender, EventArgs e)
        {
            SetButtonFront();
            SetButtonSide();
            SetButtonRear();
        }

        #endregion

        #region RackName and Character check
        /// <summary>
        /// Allows letters, digits, '.' (46) and control keys, so typed names hold no spaces or
        /// other punctuation. The name is later compared exactly with RACKNAME attribute text.
        /// </summary>
        private void RackName_Textbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && e.KeyChar != 46 && !char.IsLetter(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// The mm and inches radios sit inside panel1, so WinForms treats them as a group separate
        /// from the two width radios, which sit directly on the form; choosing a unit does not
        /// clear the width choice. RackName_CheckBox starts checked, so the duplicate lookup is on
        /// by default. Quantity_Textbox allows 3 characters and RackDepth_Textbox allows 4.
        /// </summary>
        private void InitializeComponent()
        {
            this.Side = new System.Windows.Forms.Button();
            this.Rear = new System.Windows.Forms.Button();
            this.Front = new System.Windows.Forms.Button();
            this.RackName_Textbox = new System.Windows.Forms.TextBox();
            this.RackName = new System.Windows.Forms.Label();
            this.Quantity_Textbox = new System.Windows.Forms.TextBox();
            this.Quantity = new System.Windows.Forms.Label();
            this.RackDepth = new System.Windows.Forms.Label();
            this.RackDepth_Textbox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.FullRack_Radio = new System.Windows.Forms.RadioButton();
            this.HalfRack_Radio = new System.Windows.Forms.RadioButton();
            this.mm_RBTN = new System.Windows.Forms.RadioButton();
            this.inches_RBTN = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.RackName_CheckBox = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Side
            // 
            this.Side.Location = new System.Drawing.Point(20, 181);
            this.Side.Name = "Side";
            this.Side.Size = new System.Drawing.Size(75, 23);
            this.Side.TabIndex = 20;
            this.Side.Text = "Side View";
            this.Side.UseVisualStyleBackColor = true;
            this.Side.Click += new System.EventHandler(this.Side_Click);
            // 
            // Rear
            // 
            this.Rear.Location = new System.Drawing.Point(20, 219);
            this.Rear.Name = "Rear";
            this.Rear.Size = new System.Drawing.Size(75, 23);
            this.Rear.TabIndex = 19;
            this.Rear.Text = "Rear View";
            this.Rear.UseVisualStyleBackColor = true;
            this.Rear.Click += new System.EventHandler(this.Rear_Click);
            // 
            // Front
            // 
            this.Front.Location = new System.Drawing.Point(20, 143);
            this.Front.Name = "Front";
            this.Front.Size = new System.Drawing.Size(75, 23);
            this.Front.TabIndex = 18;
            this.Front.Text = "Front View";
            this.Front.UseVisualStyleBackColor = true;
            this.Front.Click += new System.EventHandler(this.Front_Click);
            // 
            // RackName_Textbox
            // 
            this.RackName_Textbox.Location = new System.Drawing.Point(119, 16);
            this.RackName_Textbox.Name = "RackName_Textbox";
            this.RackName_Textbox.Size = new System.Drawing.Size(173, 20);
            this.RackName_Textbox.TabIndex = 17;
            this.RackName_Textbox.TextChanged += new System.EventHandler(this.RackName_Textbox_TextChanged);
            this.RackName_Textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RackName_Textbox_KeyPress);
            // 
            // RackName
            // 
            this.RackName.AutoSize = true;
            this.RackName.Location = new System.Drawing.Point(12, 23);
            this.RackName.Name = "RackName";
            this.RackName.Size = new System.Drawing.Size(64, 13);
            this.RackName.TabIndex = 16;
            this.RackName.Text = "Rack Name";
            // 
            // Quantity_Textbox
            // 
            this.Quantity_Textbox.Location = new System.Drawing.Point(119, 46);
            this.Quantity_Textbox.MaxLength = 3;
            this.Quantity_Textbox.Name = "Quantity_Textbox";
            this.Quantity_Textbox.Size = new System.Drawing.Size(173, 20);
            this.Quantity_Textbox.TabIndex = 15;
            this.Quantity_Textbox.TextChanged += new System.EventHandler(this.Quantity_Textbox_TextChanged);
            this.Quantity_Textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Quantity_Textbox_KeyPress);
            // 
            // Quantity
            // 
            this.Quantity.AutoSize = true;
            this.Quantity.Location = new System.Drawing.Point(12, 53);
            this.Quantity.Name = "Quantity";
            this.Quantity.Size = new System.Drawing.Size(83, 13);
            this.Quantity.TabIndex = 14;
            this.Quantity.Text = "Quantity of units";
            // 
            // RackDepth
            // 
            this.RackDepth.AutoSize = true;
            this.RackDepth.Location = new System.Drawing.Point(12, 107);
            this.RackDepth.Name = "RackDepth";
            this.RackDepth.Size = new System.Drawing.Size(77, 13);
            this.RackDepth.TabIndex = 21;
            this.RackDepth.Text = "Depth of Rack";
            // 
            // RackDepth_Textbox
            // 
            this.RackDepth_Textbox.Location = new System.Drawing.Point(119, 104);
            this.RackDepth_Textbox.MaxLength = 4;
            this.RackDepth_Textbox.Name = "RackDepth_Textbox";
            this.RackDepth_Textbox.Size = new System.Drawing.Size(173, 20);
            this.RackDepth_Textbox.TabIndex = 22;
            this.RackDepth_Textbox.TextChanged += new System.EventHandler(this.RackDepth_Textbox_TextChanged);
            this.RackDepth_Textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RackDepth_Textbox_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(70, 262);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(140, 13);
            this.label1.TabIndex = 23;
            this.label1.Text = "support@rackvendor.example";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 261);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 13);
            this.label2.TabIndex = 24;
            this.label2.Text = "B.1";
            // 
            // FullRack_Radio
            // 
            this.FullRack_Radio.AutoSize = true;
            this.FullRack_Radio.Location = new System.Drawing.Point(136, 149);
            this.FullRack_Radio.Name = "FullRack_Radio";
            this.FullRack_Radio.Size = new System.Drawing.Size(61, 17);
            this.FullRack_Radio.TabIndex = 25;
            this.FullRack_Radio.TabStop = true;
            this.FullRack_Radio.Text = "19-Inch";
            this.FullRack_Radio.UseVisualStyleBackColor = true;
            this.FullRack_Radio.CheckedChanged += new System.EventHandler(this.FullRack_Radio_CheckedChanged);
            // 
            // HalfRack_Radio
            // 
            this.HalfRack_Radio.AutoSize = true;
            this.HalfRack_Radio.Location = new System.Drawing.Point(136, 181);
            this.HalfRack_Radio.Name = "HalfRack_Radio";
            this.HalfRack_Radio.Size = new System.Drawing.Size(61, 17);
            this.HalfRack_Radio.TabIndex = 26;
            this.HalfRack_Radio.TabStop = true;
            this.HalfRack_Radio.Text = "10-Inch";
            this.HalfRack_Radio.UseVisualStyleBackColor = true;
            this.HalfRack_Radio.CheckedChanged += new System.EventHandler(this.HalfRack_Radio_CheckedChanged);
            // 
            // mm_RBTN
            // 
            this.mm_RBTN.AutoSize = true;
            this.mm_RBTN.Location = new System.Drawing.Point(17, 3);
            this.mm_RBTN.Name = "mm_RBTN";
            this.mm_RBTN.Size = new System.Drawing.Size(41, 17);
            this.mm_RBTN.TabIndex = 27;
            this.mm_RBTN.TabStop = true;
            this.mm_RBTN.Text = "mm";
            this.mm_RBTN.UseVisualStyleBackColor = true;
            // 
            // inches_RBTN
            // 
            this.inches_RBTN.AutoSize = true;
            this.inches_RBTN.Location = new System.Drawing.Point(77, 3);
            this.inches_RBTN.Name = "inches_RBTN";
            this.inches_RBTN.Size = new System.Drawing.Size(56, 17);
            this.inches_RBTN.TabIndex = 28;
            this.inches_RBTN.TabStop = true;
            this.inches_RBTN.Text = "inches";
            this.inches_RBTN.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.inches_RBTN);
            this.panel1.Controls.Add(this.mm_RBTN);
            this.panel1.Location = new System.Drawing.Point(119, 73);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(167, 25);
            this.panel1.TabIndex = 29;
            // 
            // RackName_CheckBox
            // 
            this.RackName_CheckBox.AutoSize = true;
            this.RackName_CheckBox.Checked = true;
            this.RackName_CheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RackName_CheckBox.Location = new System.Drawing.Point(136, 223);
            this.RackName_CheckBox.Name = "RackName_CheckBox";
            this.RackName_CheckBox.Size = new System.Drawing.Size(152, 17);
            this.RackName_CheckBox.TabIndex = 30;
            this.RackName_CheckBox.Text = "Check unique Rack Name";
            this.RackName_CheckBox.UseVisualStyleBackColor = true;
            this.RackName_CheckBox.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // DrawRack
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(298, 285);
            this.Controls.Add(this.RackName_CheckBox);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.HalfRack_Radio);
            this.Controls.Add(this.FullRack_Radio);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.RackDepth_Textbox);
            this.Controls.Add(this.RackDepth);
            this.Controls.Add(this.Side);
            this.Controls.Add(this.Rear);
            this.Controls.Add(this.Front);
            this.Controls.Add(this.RackName_Textbox);
            this.Controls.Add(this.RackName);
            this.Controls.Add(this.Quantity_Textbox);
            this.Controls.Add(this.Quantity);
            this.Name = "DrawRack";
            this.Text = "DrawRack BELDAVIO®";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Never assigned in this class, so Dispose's null check skips it.
        /// </summary>
        private IContainer components = null;
        private Label label1;
        private Label label2;
        /// <summary>
        /// Read by the SetButton methods and by Front_Click and Rear_Click; Side_Click reads
        /// neither width radio.
        /// </summary>
        private RadioButton FullRack_Radio;
        private RadioButton HalfRack_Radio;
        private RadioButton mm_RBTN;
        /// <summary>
        /// Read by inchesToMm and by each button handler as InchSelect. InchSelect is forced to
        /// false when size and depth are borrowed from another view.
        /// </summary>
        private RadioButton inches_RBTN;
        private Panel panel1;
        private CheckBox RackName_CheckBox;
        }
}
