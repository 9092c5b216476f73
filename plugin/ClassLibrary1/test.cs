/*
 * Numbers cable polylines that run between block references and labels both ends of each one with
 * its cable number and with text read from the blocks at those ends. The command first puts the
 * extents of every block reference on the layouts into an R-tree. It then asks for a prefix, a
 * starting index, a side, a reference block and the polylines. Each polyline is turned so its
 * start (OUT) or end (IN) lies at the reference block, and the polylines are sorted top to bottom.
 * For each end, the blocks found near it supply attribute text and nearby label text, joined with
 * '|' into xDataOUT and xDataIN. Two MText labels holding the number are then added to model space
 * and passed, with those strings, to xDataClass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using RTree;
using Point = RTree.Point;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Exception = System.Exception;
using Rectangle = RTree.Rectangle;

namespace ClassLibrary1
{
    /// <summary>
    /// The command method is an instance method, but all its working state lives in static fields.
    /// Values such as MarkConf therefore last from one run of the command to the next unless the
    /// code clears them.
    /// </summary>
    public class test
    {
        /// <summary>
        /// Pipe-separated record for the polyline being processed, built from the block or blocks
        /// found at its end point; it is reset to empty at the start of each polyline.
        /// </summary>
        private static string xDataIN = "";
        /// <summary>
        /// Same kind of record as xDataIN, built from the block or blocks found at the polyline's
        /// start point.
        /// </summary>
        private static string xDataOUT = "";
        /// <summary>
        /// Cable number text for the current polyline; it is cleared for each polyline and then set
        /// to the same value as the labels' contents.
        /// </summary>
        private static string xDataNumber = "";
        /// <summary>
        /// Gets one letter for each selected polyline, A on the OUT side and B on the IN side, and
        /// is cleared only after the whole polyline list has been labelled.
        /// </summary>
        private static string MarkConf = "";
        private static string Connectors = "";
        private static string DescrpOfConnector = "";
        private static string NumberOfConnectorsPanel = "";
        private static string IN_Start;
        private static string IN_End;
        private static string OUT_Start;
        private static string OUT_End;
        private static int i1 = 0;
        private static int i2 = 0;
        private static int i3 = 0;
        private static int i4 = 0;
        private static int i5 = 0;
        private static int i6 = 0;
        private static int i7 = 0;
        private static int i8 = 0;
        /// <summary>
        /// Written by attrBR with the text of a SYSNAME, TERMNAME or PATCHNAME attribute, and
        /// cleared before each call.
        /// </summary>
        private static string Sysname = "";

        /// <summary>
        /// Runs the job in a fixed order: index every block reference, ask for prefix, starting
        /// index, side, reference block and polylines, then label each polyline. The index has to
        /// exist first because both ends of every polyline are looked up in it.
        /// </summary>
        [CommandMethod("SelectObjectsOnscreen")]
        public void SelectObjectsOnscreen()
        {
            String shablonSysname;
            int numerInd;
            BlockReference br;
            // Right and left X edges of the reference block. Both stay 0 when no block reference
            // is picked, and the 4-unit end test then compares against X = 0.
            double MaxX_OUT = 0;
            double MinX_IN = 0;
            String side = "";



            Document adoc = Application.DocumentManager.MdiActiveDocument;

            Database db = adoc.Database;

            HostApplicationServices hs = HostApplicationServices.Current;


            List<BlockReference> listOfBlocks = new List<BlockReference>();
            // RTree hands back rectangles, not entities, so this map turns a matched rectangle
            // back into the block reference's ObjectId.
            Dictionary<Rectangle, ObjectId> blockIdAndRectagle = new Dictionary<Rectangle, ObjectId>();
            Dictionary<ObjectId, BlockReference> OIdBR = new Dictionary<ObjectId, BlockReference>();
            // Each rectangle is stored as its own item, so a nearest-point query returns the
            // rectangles themselves, which are then resolved through blockIdAndRectagle.
            var Rtree = new RTree<Rectangle>();
            PromptStringOptions pso = new PromptStringOptions("");
            pso.Message = "\nEnter the first characters ";
            // Prefix for the cable numbers; it is joined with the running index further down
            // exactly as typed.
            shablonSysname = adoc.Editor.GetString(pso).StringResult;

            PromptIntegerOptions pio = new PromptIntegerOptions("");
            pio.Message = "\nEnter the index ";
            // Starting cable index; it grows by one for each polyline labelled, in sorted order.
            numerInd = adoc.Editor.GetInteger(pio).Value;

            List<Polyline> listOfPLine = new List<Polyline>();
            List<string> listOfIN_TERMNAME = new List<string>();
            List<string> listOfIN_PATCHNAME = new List<string>();
            List<string> listOfOUT_TERMNAME = new List<string>();
            List<string> listOfOUT_PATCHNAME = new List<string>();
            List<string> listOfSysname = new List<string>();
            string NumberOfCable;




            // The index is built from the drawing as it stands before any selection is made, and
            // both polyline ends are later matched against it.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt;
                bt = tr.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;

                // Walks the layout records only: blocks nested in other definitions have
                // definition-space extents, which cable ends must not match.
                foreach (ObjectId ObjId in bt)
                {
                    BlockTableRecord btr;
                    btr = tr.GetObject(ObjId, OpenMode.ForRead) as BlockTableRecord;
                    if (!btr.IsLayout) continue;
                    foreach (ObjectId btrId in btr)
                    {
                        // Sysname is cleared before each call so that it reflects only the entity
                        // now being visited.
                        Sysname = "";
                        // attrBR opens and commits its own transaction for every entity, whether
                        // or not it is a block; a non-block entity leaves Sysname empty.
                        attrBR(btrId);
                        DBObject dbObj = tr.GetObject(btrId, OpenMode.ForRead);
                        if (dbObj is BlockReference)
                        {
                            // A reference whose extents cannot be computed throws an AutoCAD
                            // runtime exception while its rectangle is being built. It is then
                            // left out of the R-tree, although OIdBR already holds it.
                            try
                            {
                                BlockReference br1 = (BlockReference)dbObj;
                                ObjectId Oid = br1.ObjectId;
                                OIdBR.Add(Oid, br1);
                                // The RTree library works in float coordinates, so the double
                                // world-space extents are narrowed here.
                                float minx = (float)br1.GeometricExtents.MinPoint.X;
                                float miny = (float)br1.GeometricExtents.MinPoint.Y;
                                float maxx = (float)br1.GeometricExtents.MaxPoint.X;
                                float maxy = (float)br1.GeometricExtents.MaxPoint.Y;

                                // The last two arguments give the rectangle a zero Z range, which
                                // puts every block in one plane for the 2D point queries below.
                                Rectangle rt = new Rectangle(minx, miny, maxx, maxy, 0, 0);//Rectangle
                                blockIdAndRectagle.Add(rt, Oid);//RtangleId
                                Rtree.Add(rt, rt);//Rectangle Add
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception)
                            {


                            }
                        }
                    }


                }

                tr.Commit();
            }


            Editor ed1 = adoc.Editor;
            // Any answer other than OUT, including an empty result, sends the polylines down the
            // IN branch below.
            PromptKeywordOptions pko1 = new PromptKeywordOptions("\nChoose block side [IN/OUT]: ", "IN OUT");
            PromptResult pr1 = ed1.GetKeywords(pko1);
            side = pr1.StringResult;



            using (Transaction txrf = db.TransactionManager.StartTransaction())
            {
                PromptSelectionOptions txSO = new PromptSelectionOptions();
                txSO.MessageForAdding = "Choose reference block ";
                PromptSelectionResult psr = adoc.Editor.GetSelection(txSO);

                if (psr.Status == PromptStatus.OK)
                {
                    SelectionSet SS = psr.Value;
                    foreach (SelectedObject so in SS)
                    {
                        if (so != null)
                        {
                            // Open the selected object for read 
                            Entity ent = txrf.GetObject(so.ObjectId, OpenMode.ForRead) as Entity;
                            if (ent != null)
                            {

                                if (ent is BlockReference)
                                {
                                    // If the selection holds several block references, the last
                                    // one visited supplies the edges.
                                    br = (BlockReference)ent;
                                    // The OUT branch tests polyline starts against the right edge,
                                    // and the IN branch tests polyline ends against the left edge.
                                    // Each run therefore uses only one of these two values.
                                    MaxX_OUT = br.GeometricExtents.MaxPoint.X;
                                    MinX_IN = br.GeometricExtents.MinPoint.X;


                                }

                            }
                        }

                    }

                }
            }


            using (Transaction tr1 = db.TransactionManager.StartTransaction())
            {
                PromptSelectionOptions pso1 = new PromptSelectionOptions();
                pso1.MessageForAdding = "Choose polylines ";
                PromptSelectionResult psr1 = adoc.Editor.GetSelection(pso1);

                if (psr1.Status == PromptStatus.OK)
                {
                    SelectionSet SS = psr1.Value;
                    foreach (SelectedObject so in SS)
                    {
                        if (so != null)
                        {
                            // Open the selected object for write 
                            Entity ent = tr1.GetObject(so.ObjectId, OpenMode.ForWrite) as Entity;
                            if (ent != null)
                            {

                                // Only Polyline entities are collected; any other selected type is
                                // passed over without notice.
                                if (ent is Polyline)
                                {
                                    Polyline pline = (Polyline)ent;



                                    // A start X within 4 units of the reference block's right edge
                                    // is kept as it is. Example: with the right edge at 100, a
                                    // start at X 102 gives 2 < 4 and is kept, while a start at X
                                    // 250 gives 150 and the polyline is reversed.
                                    if (side.Equals("OUT"))
                                    {
                                        // One letter is added for each polyline; the label offsets
                                        // chosen after the loop depend on these letters.
                                        MarkConf += "A";

                                        if (Math.Abs(pline.StartPoint.X - MaxX_OUT) < 4)
                                        {
                                            listOfPLine.Add(pline);
                                        }
                                        else
                                        {
                                            // Otherwise the polyline goes through
                                            // PolylineReverse.ReversePolylineDirection. It is
                                            // added to the list in either case, so every selected
                                            // Polyline is labelled.
                                            PolylineReverse.ReversePolylineDirection(pline);
                                            listOfPLine.Add(pline);
                                        }


                                    }

                                    else
                                    {
                                        MarkConf += "B";

                                        // The IN test mirrors OUT: the end point must lie within 4
                                        // units of the block's left edge. Example: with the left
                                        // edge at 20, an end at X 18 gives 2 and is kept, while an
                                        // end at X 300 gives 280 and the polyline is reversed.
                                        if (Math.Abs(pline.EndPoint.X - MinX_IN) < 4)
                                        {
                                            listOfPLine.Add(pline);
                                        }
                                        else
                                        {
                                            PolylineReverse.ReversePolylineDirection(pline);
                                            listOfPLine.Add(pline);
                                        }

                                    }
                                }

                            }
                        }

                    }


                    // Sorting on the Y of the end that lies at the reference block, highest first,
                    // makes the numbers run top to bottom along that block. Example: starts at Y
                    // 50, 40 and 30 with prefix K and index 5 are numbered K05, K06 and K07.
                    if (side.Equals("OUT"))
                    {
                        listOfPLine.Sort(
                    (Polyline p1, Polyline p2) =>

                    {
                        return p2.StartPoint.Y.CompareTo(p1.StartPoint.Y);


                    });
                    }
                    else
                    {
                        listOfPLine.Sort(
                    (Polyline p1, Polyline p2) =>

                    {
                        return p2.EndPoint.Y.CompareTo(p1.EndPoint.Y);


                    });
                    }



                    int z = 0;




                    foreach (Polyline pl in listOfPLine)
                    {

                        // The record strings are static, so they are cleared here; otherwise they
                        // would still carry the previous polyline's fields.
                        xDataIN = "";

                        xDataOUT = "";

                        xDataNumber = "";

                        z++;

                        string pad_left_ = "";




                        // Indexes below 10 get one leading zero. Example: prefix K with index 7
                        // gives K07, and index 12 gives K12.
                        if (numerInd < 10)
                        {
                            pad_left_ = shablonSysname + "0" + numerInd.ToString();
                        }
                        else
                            pad_left_ = (shablonSysname + numerInd.ToString());



                        // These flags live across all blocks matched at the end point, so they are
                        // cleared after each matched block is processed.
                        bool flag_block1_sysname = false;
                        bool flag_block1_patchname = false;




                        int MatchesCount = 0;


                        // The end point is narrowed to float to match the R-tree, with Z fixed at
                        // 0.
                        Point ___ep = new Point((float)pl.EndPoint.X, (float)pl.EndPoint.Y, 0f);
                        float DistBlock = 0.1f;




                        // Finds the indexed block rectangles nearest the end point within 0.1
                        // units, so a cable end must lie on or just beside a block's extents to
                        // find it.
                        var matches = Rtree.Nearest(___ep, DistBlock);
                        // With no block at the end, the record becomes six separators, the same
                        // placeholder the empty-record check before the labels writes.
                        if (matches.Count() == 0)
                        {
                            xDataIN = "||||||";

                        }



                        // Each matched block appends its own group of fields, so if two blocks
                        // touch the end point, both groups follow one another in xDataIN.
                        foreach (Rectangle r in matches)
                        {
                            Autodesk.AutoCAD.DatabaseServices.ObjectId nerestObjId;
                            blockIdAndRectagle.TryGetValue(r, out nerestObjId);

                            BlockReference brf = (BlockReference)tr1.GetObject(nerestObjId, OpenMode.ForRead);

                            // BlockTransform maps definition coordinates to world coordinates. It
                            // is needed because the labels are read from the block definition,
                            // whose extents are in definition space.
                            Matrix3d brFragmentTrasform = brf.BlockTransform;

                            // The labels measured below are the entities inside the block's
                            // definition, not the attributes on this reference.
                            BlockTableRecord btrincolumn = tr1.GetObject(brf.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                            AttributeCollection attCol = brf.AttributeCollection;
                            // Each SYSNAME, PATCHNAME or TERMNAME, and TYPE attribute is appended
                            // with a trailing '|' in the order it appears on the reference. Flags
                            // are set for the first two kinds.
                            foreach (ObjectId attId in attCol)
                            {

                                AttributeReference attrib_block2 = (AttributeReference)tr1.GetObject(attId, OpenMode.ForRead);
                                // блок1 марка кабеля
                                if (attrib_block2.Tag.Equals("SYSNAME"))
                                {
                                    xDataIN = xDataIN + attrib_block2.TextString + "|";
                                    flag_block1_sysname = true;
                                }

                                if (attrib_block2.Tag.Equals("PATCHNAME") || attrib_block2.Tag.Equals("TERMNAME"))
                                {
                                    xDataIN = xDataIN + attrib_block2.TextString + "|";
                                    flag_block1_patchname = true;

                                }
                                if (attrib_block2.Tag.Equals("TYPE"))
                                {
                                    xDataIN = xDataIN + attrib_block2.TextString + "|";
                                }

                            }

                            // A block without SYSNAME, PATCHNAME or TERMNAME is skipped, but any
                            // TYPE text it has is already in the record.
                            if (flag_block1_patchname == false && flag_block1_sysname == false)
                                continue;


                            ObjectId __breAttribut__ = ObjectId.Null;
                            double _distAttribut_ = 100.0;
                            List<double> listdistAttr = new List<double>();



                            List<ObjectId> forOIds = new List<ObjectId>();

                            Dictionary<double, ObjectId> orderList = new Dictionary<double, ObjectId>();
                            Dictionary<double, ObjectId> orderListY = new Dictionary<double, ObjectId>();
                            List<double> ___distX = new List<double>();
                            List<double> ___distY = new List<double>();



                            Dictionary<ObjectId, double> distXOIdes = new Dictionary<ObjectId, double>();
                            Dictionary<ObjectId, double> distYOIdes = new Dictionary<ObjectId, double>();

                            // Every entity of the definition is tried; the ones that are not of
                            // the kind wanted fall out at the null check.
                            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId ObjId in btrincolumn)
                            {

                                // An entity whose extents cannot be read throws, and the catch
                                // drops it from all three lists alike, which keeps them in step.
                                try
                                {

                                    // The kind of block decides the kind of label: SYSNAME blocks
                                    // are measured by their attribute definitions, PATCHNAME or
                                    // TERMNAME blocks by their MText.
                                    if (flag_block1_sysname)
                                    {
                                        AttributeDefinition att1 = tr1.GetObject(ObjId, OpenMode.ForRead) as AttributeDefinition;
                                        if (att1 == null) continue;
                                        var mintext_bl1 = att1.GeometricExtents.MinPoint;
                                        var maxtext_bl1 = att1.GeometricExtents.MaxPoint;
                                        // Straight-line distance from the cable end to the label's
                                        // lower-left extents corner in world space; it is used
                                        // only as the key of orderList.
                                        double dist = Math.Sqrt((pl.EndPoint.X - mintext_bl1.TransformBy(brFragmentTrasform).X) * (pl.EndPoint.X - mintext_bl1.TransformBy(brFragmentTrasform).X) + (pl.EndPoint.Y - mintext_bl1.TransformBy(brFragmentTrasform).Y) * (pl.EndPoint.Y - mintext_bl1.TransformBy(brFragmentTrasform).Y));


                                        listdistAttr.Add(dist);
                                        forOIds.Add(ObjId);

                                        // Horizontal offset of the label's left edge from the
                                        // cable end; it is positive when the label starts to the
                                        // right of the end.
                                        ___distX.Add(mintext_bl1.TransformBy(brFragmentTrasform).X - pl.EndPoint.X);
                                        // Vertical offset of the label's mid-height from the cable
                                        // end. Example: a label spanning Y 49.2 to 51.0 with the
                                        // end at Y 50 has a mid-height of 50.1 and an offset of
                                        // 0.1, so it counts as being on the cable's row.
                                        ___distY.Add((maxtext_bl1.TransformBy(brFragmentTrasform).Y + mintext_bl1.TransformBy(brFragmentTrasform).Y) / 2 - pl.EndPoint.Y);
                                    }

                                    else
                                    {
                                        MText att1 = tr1.GetObject(ObjId, OpenMode.ForRead) as MText;
                                        if (att1 == null) continue;
                                        var mintext_bl1 = att1.GeometricExtents.MinPoint;
                                        var maxtext_bl1 = att1.GeometricExtents.MaxPoint;
                                        double dist = Math.Sqrt((pl.EndPoint.X - mintext_bl1.TransformBy(brFragmentTrasform).X) * (pl.EndPoint.X - mintext_bl1.TransformBy(brFragmentTrasform).X) + (pl.EndPoint.Y - mintext_bl1.TransformBy(brFragmentTrasform).Y) * (pl.EndPoint.Y - mintext_bl1.TransformBy(brFragmentTrasform).Y));



                                        listdistAttr.Add(dist);
                                        forOIds.Add(ObjId);
                                        
                                        ___distX.Add(mintext_bl1.TransformBy(brFragmentTrasform).X - pl.EndPoint.X);
                                        ___distY.Add((maxtext_bl1.TransformBy(brFragmentTrasform).Y + mintext_bl1.TransformBy(brFragmentTrasform).Y) / 2 - pl.EndPoint.Y);
                                    }


                                }
                                catch (Exception ex)
                                {

                                }


                            }

                            // The three lists were filled in step, so index i refers to the same
                            // label in each. orderList is keyed by distance, so of two labels at
                            // exactly the same distance the later one is kept.
                            for (int i = 0; i < listdistAttr.Count; i++)
                            {
                                orderList[listdistAttr[i]] = forOIds[i];
                                distXOIdes.Add(forOIds[i], ___distX[i]);
                                distYOIdes.Add(forOIds[i], ___distY[i]);
                            }

                            var orderEntries = orderList.OrderBy(x => x.Key);
                            // Labels whose mid-height lies within 1 unit of the cable end are
                            // treated as being on the cable's own row, in rising X offset.
                            var answerForX = distYOIdes.Where(e => Math.Abs(e.Value) < 1).OrderBy(e => distXOIdes[e.Key]);

                            //Далее идет поиск ближайшей марки кабеля для блока1

                            string sysnameIn = "";
                            string patchnameIn = "";

                            ////////--------------nearest SYSNAME for block 1 for polylines -------------

                            if (answerForX.Count() > 1)
                            {
                                // answerForX is sorted by rising offset, so val is never above
                                // val1. Distinct offsets therefore pick the first label, the one
                                // with the smallest offset, and equal offsets pick the second.
                                // Example: offsets 3 and 8 take the label at 3, and offsets 5 and
                                // 5 take the second label.
                                double val = 0;
                                distXOIdes.TryGetValue(answerForX.ElementAt(0).Key, out val);
                                double val1 = 0;
                                distXOIdes.TryGetValue(answerForX.ElementAt(1).Key, out val1);

                                if (val < val1)
                                {
                                    if (flag_block1_sysname)
                                    {
                                        AttributeDefinition attriText = tr1.GetObject(answerForX.ElementAt(0).Key, OpenMode.ForRead) as AttributeDefinition;
                                        // For SYSNAME blocks the text comes from the
                                        // AttributeDefinition, which is the default text held in
                                        // the block definition, not the value on the reference.
                                        sysnameIn = attriText.TextString;

                                    }
                                    else
                                    {
                                        MText attriText = tr1.GetObject(answerForX.ElementAt(0).Key, OpenMode.ForRead) as MText;
                                        // MText.Text returns the contents without formatting
                                        // codes. It is added to patchnameIn, which stays empty for
                                        // SYSNAME blocks.
                                        patchnameIn += attriText.Text;
                                    }

                                }
                                else
                                {
                                    if (flag_block1_sysname)
                                    {
                                        AttributeDefinition attriText = tr1.GetObject(answerForX.ElementAt(1).Key, OpenMode.ForRead) as AttributeDefinition;
                                        sysnameIn = attriText.TextString;

                                    }
                                    else
                                    {
                                        MText attriText = tr1.GetObject(answerForX.ElementAt(1).Key, OpenMode.ForRead) as MText;
                                        patchnameIn += attriText.Text;
                                    }
                                }
                            }
                            else if (answerForX.Count() == 0)
                            {
                                // With no label on the row, the SYSNAME field stays empty, and
                                // nothing is added to patchnameIn for MText blocks.
                                sysnameIn = "";
                            }
                            else
                            {
                                // A single label on the row is taken whatever its offset.
                                if (flag_block1_sysname)
                                {
                                    AttributeDefinition attriText = tr1.GetObject(answerForX.ElementAt(0).Key, OpenMode.ForRead) as AttributeDefinition;
                                    sysnameIn = attriText.TextString;
                                }
                                else
                                {
                                    MText attriText = tr1.GetObject(answerForX.ElementAt(0).Key, OpenMode.ForRead) as MText;
                                    patchnameIn += attriText.Text;
                                }

                            }

                            ////////--------------END nearest SYSNAME for block 1 for polylines -------------




                            ////////--------------nearest PATCHNAME for block 1 for polylines -------------
                            var answerForX1 = distYOIdes.Where(e => (Math.Abs(e.Value) < 2.5 && Math.Abs(e.Value) > 1));

                            // The band 1 < |dY| < 2.5 picks labels one line above or below the
                            // cable row. Only SYSNAME blocks use it, and its pick goes into
                            // xDataIN at once, ahead of the row SYSNAME added further down.
                            // Example: a label whose mid-height is 1.8 above the end falls in it.
                            if (flag_block1_sysname)
                            {

                                // These candidates are not sorted, so the first two are taken in
                                // the dictionary's enumeration order. Of those two, the smaller X
                                // offset wins, and equal offsets take the second.
                                if (answerForX1.Count() > 1)
                                {
                                    double val = 0;
                                    distXOIdes.TryGetValue(answerForX1.ElementAt(0).Key, out val);
                                    double val1 = 0;
                                    distXOIdes.TryGetValue(answerForX1.ElementAt(1).Key, out val1);

                                    if (val < val1)
                                    {

                                        AttributeDefinition attriText = (AttributeDefinition)tr1.GetObject(answerForX1.ElementAt(0).Key, OpenMode.ForRead);
                                        string atrr = attriText.TextString;
                                        xDataIN = xDataIN + atrr + "|";




                                    }
                                    else
                                    {
                                        AttributeDefinition attriText = (AttributeDefinition)tr1.GetObject(answerForX1.ElementAt(1).Key, OpenMode.ForRead);
                                        string atrr = attriText.TextString;
                                        xDataIN = xDataIN + atrr + "|";
                                    }

                                }
                                else if (answerForX1.Count() == 0)
                                {
                                    // With no label in the band, an empty field is still written
                                    // so that later fields keep their positions.
                                    xDataIN += "|";
                                }
                                else
                                {
                                    AttributeDefinition attriText = (AttributeDefinition)tr1.GetObject(answerForX1.ElementAt(0).Key, OpenMode.ForRead);
                                    string atrr = attriText.TextString;
                                    xDataIN = xDataIN + atrr + "|";
                                }

                            }
                            ////////--------------END nearest PATCHNAME for block 1 for polylines -------------



                            ////////--------------nearest PATCHNAME for polylines -------------


                            var answerForY1 = distYOIdes.Where(e => (Math.Abs(e.Value) > 0.5));


                            // For MText blocks any label more than 0.5 above or below the end
                            // counts, which overlaps the row band of answerForX: a label at 0.7
                            // can be picked by both. Of the first two in enumeration order, the
                            // smaller X offset wins.
                            if (flag_block1_sysname == false && answerForY1.Count() > 1)
                            {
                                double val = 0;
                                distXOIdes.TryGetValue(answerForY1.ElementAt(0).Key, out val);
                                double val1 = 0;
                                distXOIdes.TryGetValue(answerForY1.ElementAt(1).Key, out val1);

                                if (val < val1)
                                {

                                    if (flag_block1_sysname == false)
                                    {
                                        MText attriText = tr1.GetObject(answerForY1.ElementAt(0).Key, OpenMode.ForRead) as MText;
                                        patchnameIn = patchnameIn + attriText.Text + "|";
                                    }



                                }
                                else
                                {


                                    if (flag_block1_sysname == false)
                                    {
                                        MText attriText = tr1.GetObject(answerForY1.ElementAt(1).Key, OpenMode.ForRead) as MText;
                                        patchnameIn = patchnameIn + attriText.Text + "|";


                                    }



                                }
                            }
                            else if (flag_block1_sysname == false)
                            {
                                // With fewer than two labels off the row, the one there is, if any, is
                                // taken; with none the empty field is still written.
                                patchnameIn += answerForY1.Any() ? (tr1.GetObject(answerForY1.ElementAt(0).Key, OpenMode.ForRead) as MText).Text + "|" : "|";
                            }

                            ////////--------------END nearest PATCHNAME for polylines -------------

                            if (flag_block1_sysname) xDataIN = xDataIN + sysnameIn + "|"; xDataIN = xDataIN + patchnameIn + "|";

                            // The statement pair just before this loop appends the row SYSNAME
                            // only for SYSNAME blocks, but always appends patchnameIn plus '|',
                            // since only its first statement is guarded. Example: row MText X1 and
                            // off-row MText Y2 give patchnameIn X1Y2|, and the record gains
                            // X1Y2||.
                            foreach (ObjectId attId in attCol)
                            {

                                AttributeReference attrib_block2 = (AttributeReference)tr1.GetObject(attId, OpenMode.ForRead);
                                // LOCATION and MODEL are appended in the order they appear among
                                // the reference's attributes.
                                if (attrib_block2.Tag.Equals("LOCATION"))
                                {
                                    xDataIN = xDataIN + attrib_block2.TextString + "|";
                                }

                                if (attrib_block2.Tag.Equals("MODEL"))
                                {
                                    xDataIN = xDataIN + attrib_block2.TextString + "|";
                                }

                            }

                            // PATCHNAME and TERMNAME blocks close their group with a literal Panel
                            // field.
                            if (flag_block1_patchname) xDataIN += "Panel|";


                            // The flags are cleared so that the next block matched at this end
                            // starts unflagged; the lists are rebuilt for each block anyway.
                            flag_block1_sysname = false;
                            orderListY.Clear();
                            distYOIdes.Clear();
                            ___distX.Clear();
                            ___distY.Clear();
                            distXOIdes.Clear();
                            orderList.Clear();
                            forOIds.Clear();
                            listdistAttr.Clear();
                            flag_block1_sysname = false;
                            flag_block1_patchname = false;




                        }




                        // The start point is handled by a mirror of the end-point code that fills
                        // xDataOUT. The differences are the corner used for distance and the
                        // falling order used to pick candidates.
                        bool flag_block2_sysname = false;
                        bool flag_block2_patchname = false;

                        // Queried with the same 0.1 tolerance as the end point.
                        Point ___sp = new Point((float)pl.StartPoint.X, (float)pl.StartPoint.Y, 0f);

                        var matches1 = Rtree.Nearest(___sp, DistBlock);

                        // With no block at the start, the record gets the same six-separator
                        // placeholder.
                        if (matches1.Count() == 0)
                        {
                            xDataOUT = "||||||";
                        }

                        // As on the end side, each matched block appends its own field group.
                        foreach (Rectangle r in matches1)
                        {
                            Autodesk.AutoCAD.DatabaseServices.ObjectId nerestObjId;
                            blockIdAndRectagle.TryGetValue(r, out nerestObjId);

                            BlockReference brf1 = (BlockReference)tr1.GetObject(nerestObjId, OpenMode.ForRead);

                            Matrix3d brFragmentTrasform = brf1.BlockTransform;

                            BlockTableRecord btrincolumn = tr1.GetObject(brf1.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                            AttributeCollection attCol = brf1.AttributeCollection;

                            foreach (ObjectId attIdBl in attCol)
                            {

                                AttributeReference attrib_block = (AttributeReference)tr1.GetObject(attIdBl, OpenMode.ForRead);
                                if (attrib_block.Tag.Equals("SYSNAME"))
                                {
                                    xDataOUT = xDataOUT + attrib_block.TextString + "|";
                                    flag_block2_sysname = true;
                                }
                                if (attrib_block.Tag.Equals("PATCHNAME") || attrib_block.Tag.Equals("TERMNAME"))
                                {
                                    xDataOUT = xDataOUT + attrib_block.TextString + "|";
                                    flag_block2_patchname = true;

                                }
                                if (attrib_block.Tag.Equals("TYPE"))
                                {
                                    xDataOUT = xDataOUT + attrib_block.TextString + "|";
                                }

                            }


                            // Blocks with none of the naming attributes are skipped, though any
                            // TYPE text they have is already in xDataOUT.
                            if (flag_block2_sysname == false && flag_block2_patchname == false)
                                continue;



                            ObjectId __breAttribut__ = ObjectId.Null;
                            double _distAttribut_ = 100.0;
                            List<double> listdistAttr = new List<double>();
                            if (flag_block1_patchname) xDataOUT += "Panel|";


                            List<ObjectId> forOIds = new List<ObjectId>();

                            Dictionary<double, ObjectId> orderList = new Dictionary<double, ObjectId>();
                            Dictionary<double, ObjectId> orderListY = new Dictionary<double, ObjectId>();
                            List<double> ___distX = new List<double>();
                            List<double> ___distY = new List<double>();

                            Dictionary<ObjectId, double> distXOIdes = new Dictionary<ObjectId, double>();
                            Dictionary<ObjectId, double> distYOIdes = new Dictionary<ObjectId, double>();

                            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId ObjId in btrincolumn)
                            {

                                try
                                {

                                    if (flag_block2_sysname)
                                    {
                                        AttributeDefinition att1 = tr1.GetObject(ObjId, OpenMode.ForRead) as AttributeDefinition;
                                        if (att1 == null) continue;
                                        var mintext_bl1 = att1.GeometricExtents.MinPoint;
                                        var maxtext_bl1 = att1.GeometricExtents.MaxPoint;
                                        // Here the distance is taken to the label's upper-right
                                        // corner, not the lower-left one used at the end point. It
                                        // again serves only as an orderList key.
                                        double dist = Math.Sqrt((pl.StartPoint.X - maxtext_bl1.TransformBy(brFragmentTrasform).X) * (pl.StartPoint.X - maxtext_bl1.TransformBy(brFragmentTrasform).X) + (pl.StartPoint.Y - maxtext_bl1.TransformBy(brFragmentTrasform).Y) * (pl.StartPoint.Y - maxtext_bl1.TransformBy(brFragmentTrasform).Y));

                                        listdistAttr.Add(dist);
                                        forOIds.Add(ObjId);

                                        ___distX.Add(mintext_bl1.TransformBy(brFragmentTrasform).X - pl.StartPoint.X);
                                        ___distY.Add((maxtext_bl1.TransformBy(brFragmentTrasform).Y + mintext_bl1.TransformBy(brFragmentTrasform).Y) / 2 - pl.StartPoint.Y);
                                    }

                                    else
                                    {
                                        MText att1 = tr1.GetObject(ObjId, OpenMode.ForRead) as MText;
                                        if (att1 == null) continue;



                                        var mintext_bl1 = att1.GeometricExtents.MinPoint;
                                        var maxtext_bl1 = att1.GeometricExtents.MaxPoint;
                                        double dist = Math.Sqrt((pl.StartPoint.X - maxtext_bl1.TransformBy(brFragmentTrasform).X) * (pl.StartPoint.X - maxtext_bl1.TransformBy(brFragmentTrasform).X) + (pl.StartPoint.Y - maxtext_bl1.TransformBy(brFragmentTrasform).Y) * (pl.StartPoint.Y - maxtext_bl1.TransformBy(brFragmentTrasform).Y));


                                        listdistAttr.Add(dist);
                                        forOIds.Add(ObjId);
                                        ___distX.Add(mintext_bl1.TransformBy(brFragmentTrasform).X - pl.StartPoint.X);
                                        ___distY.Add((maxtext_bl1.TransformBy(brFragmentTrasform).Y + mintext_bl1.TransformBy(brFragmentTrasform).Y) / 2 - pl.StartPoint.Y);
                                    }


                                }
                                catch (Exception ex)
                                {

                                }


                            }


                            // Same merge of the parallel lists as at the end point; equal
                            // distances keep the later label in orderList.
                            for (int i = 0; i < listdistAttr.Count; i++)
                            {
                                orderList[listdistAttr[i]] = forOIds[i];
                                distXOIdes.Add(forOIds[i], ___distX[i]);
                                distYOIdes.Add(forOIds[i], ___distY[i]);
                            }

                            var orderEntries = orderList.OrderBy(x => x.Key);
                            // Row labels at the start are sorted by falling X offset, so the label
                            // farthest to the right comes first. Example: offsets -12 and -3 are
                            // ordered -3, -12.
                            var answerForX = distYOIdes.Where(e => Math.Abs(e.Value) < 1).OrderByDescending(e => distXOIdes[e.Key]);


                            string sysnameOut = "";
                            string patchnameOut = "";

                            if (answerForX.Count() > 1)
                            {
                                // With falling order, val is never below val1. Example: offsets -3
                                // and -12 arrive in that order and -3 is taken; tied offsets also
                                // take the first.
                                double val = 0;
                                distXOIdes.TryGetValue(answerForX.ElementAt(0).Key, out val);
                                double val1 = 0;
                                distXOIdes.TryGetValue(answerForX.ElementAt(1).Key, out val1);

                                // On the start end the tie-break is reversed: of the labels on the
                                // row, the largest X offset is taken.
                                if (val >= val1)
                                {
                                    if (flag_block2_sysname)
                                    {
                                        AttributeDefinition attriText = (AttributeDefinition)tr1.GetObject(answerForX.ElementAt(0).Key, OpenMode.ForRead);
                                        sysnameOut = attriText.TextString;


                                    }
                                    else
                                    {
                                        MText attriText = tr1.GetObject(answerForX.ElementAt(0).Key, OpenMode.ForRead) as MText;
                                        patchnameOut += attriText.Text;
                                    }

                                }
                                else
                                {
                                    if (flag_block2_sysname)
                                    {
                                        AttributeDefinition attriText = (AttributeDefinition)tr1.GetObject(answerForX.ElementAt(1).Key, OpenMode.ForRead);
                                        sysnameOut = attriText.TextString;

                                    }
                                    else
                                    {
                                        MText attriText = tr1.GetObject(answerForX.ElementAt(1).Key, OpenMode.ForRead) as MText;
                                        patchnameOut += attriText.Text;
                                    }
                                }
                            }
                            else if (answerForX.Count() == 0)
                            {
                                sysnameOut = "";
                            }
                            else
                            {
                                if (flag_block2_sysname)
                                {
                                    AttributeDefinition attriText = (AttributeDefinition)tr1.GetObject(answerForX.ElementAt(0).Key, OpenMode.ForRead);
                                    sysnameOut = attriText.TextString;
                                }
                                else
                                {
                                    MText attriText = tr1.GetObject(answerForX.ElementAt(0).Key, OpenMode.ForRead) as MText;
                                    patchnameOut += attriText.Text;
                                }

                            }





                            // Same off-row band as at the end point, used only for SYSNAME blocks.
                            // Here the larger X offset of the first two in enumeration order wins,
                            // and ties take the first.
                            var answerForX1 = distYOIdes.Where(e => (Math.Abs(e.Value) < 2.5 && Math.Abs(e.Value) > 1));

                            if (flag_block2_sysname)
                            {

                                if (answerForX1.Count() > 1)
                                {
                                    double val = 0;
                                    distXOIdes.TryGetValue(answerForX1.ElementAt(0).Key, out val);
                                    double val1 = 0;
                                    distXOIdes.TryGetValue(answerForX1.ElementAt(1).Key, out val1);

                                    if (val >= val1)
                                    {
                                        AttributeDefinition attriText = (AttributeDefinition)tr1.GetObject(answerForX1.ElementAt(0).Key, OpenMode.ForRead);
                                        string atrr = attriText.TextString;
                                        xDataOUT = xDataOUT + atrr + "|";




                                    }
                                    else
                                    {
                                        AttributeDefinition attriText = (AttributeDefinition)tr1.GetObject(answerForX1.ElementAt(1).Key, OpenMode.ForRead);
                                        string atrr = attriText.TextString;
                                        xDataOUT = xDataOUT + atrr + "|";



                                    }
                                }
                                else if (answerForX1.Count() == 0)
                                {
                                    xDataOUT += "|";
                                }
                                else
                                {
                                    AttributeDefinition attriText = (AttributeDefinition)tr1.GetObject(answerForX1.ElementAt(0).Key, OpenMode.ForRead);
                                    string atrr = attriText.TextString;
                                    xDataOUT = xDataOUT + atrr + "|";



                                }

                            }


                            // For MText blocks the same 0.5 threshold applies, again keeping the
                            // larger X offset of the first two.
                            var answerForY1 = distYOIdes.Where(e => (Math.Abs(e.Value) > 0.5));


                            if (flag_block2_sysname == false && answerForY1.Count() > 1)
                            {
                                double val = 0;
                                distXOIdes.TryGetValue(answerForY1.ElementAt(0).Key, out val);
                                double val1 = 0;
                                distXOIdes.TryGetValue(answerForY1.ElementAt(1).Key, out val1);

                                if (val >= val1)
                                {

                                    if (flag_block2_sysname == false)
                                    {
                                        MText attriText = tr1.GetObject(answerForY1.ElementAt(0).Key, OpenMode.ForRead) as MText;
                                        patchnameOut = patchnameOut + attriText.Text + "|";
                                    }



                                }
                                else
                                {


                                    if (flag_block2_sysname == false)
                                    {
                                        MText attriText = tr1.GetObject(answerForY1.ElementAt(1).Key, OpenMode.ForRead) as MText;
                                        patchnameOut = patchnameOut + attriText.Text + "|";



                                    }



                                }
                            }
                            else if (flag_block2_sysname == false)
                            {
                                // With fewer than two labels off the row, the one there is, if any, is
                                // taken; with none the empty field is still written.
                                patchnameOut += answerForY1.Any() ? (tr1.GetObject(answerForY1.ElementAt(0).Key, OpenMode.ForRead) as MText).Text + "|" : "|";
                            }


                            if (flag_block2_sysname) xDataOUT = xDataOUT + sysnameOut + "|"; xDataOUT = xDataOUT + patchnameOut + "|";

                            // Each attribute can match only one tag, so testing MODEL before
                            // LOCATION still gives the fields in the reference's attribute order,
                            // as on the end side.
                            foreach (ObjectId attIdBl in attCol)
                            {

                                AttributeReference attrib_block = (AttributeReference)tr1.GetObject(attIdBl, OpenMode.ForRead);
                                if (attrib_block.Tag.Equals("MODEL"))
                                {
                                    xDataOUT = xDataOUT + attrib_block.TextString + "|";
                                }

                                if (attrib_block.Tag.Equals("LOCATION"))
                                {
                                    xDataOUT = xDataOUT + attrib_block.TextString + "|";
                                }


                            }
                            // PATCHNAME and TERMNAME blocks again end their group with a Panel
                            // field.
                            if (flag_block2_patchname) xDataOUT += "Panel|";
                            flag_block2_sysname = false;
                            orderListY.Clear();
                            distYOIdes.Clear();
                            ___distX.Clear();
                            ___distY.Clear();
                            distXOIdes.Clear();
                            orderList.Clear();
                            forOIds.Clear();
                            listdistAttr.Clear();
                            flag_block2_sysname = false;
                            flag_block2_patchname = false;
                        }





                        // NumberOfCable and xDataNumber both end up equal to the formatted number,
                        // because xDataNumber was cleared at the top of this polyline.
                        NumberOfCable = pad_left_;

                        xDataNumber += pad_left_;

                        // The index advances only after the number is used, so the first polyline
                        // gets the index that was typed.
                        numerInd++;

                        Point3d startPoint = pl.StartPoint;
                        Point3d endPoint = pl.EndPoint;

                        string tt = "";

                        // tt is A whenever MarkConf holds any A, that is when a polyline took the
                        // OUT branch; otherwise it is B.
                        if (MarkConf.Contains("A")) tt = "A";
                        else
                            tt = "B";



                        string MarkCableConf = MarkConf;



                        Vector3d endpVector, stpVector;


                        // Both sides use the same offsets: the start label sits 4 right and 2 up
                        // from the start point, the end label 13 left and 2 up from the end point.
                        // Example: a start at (100, 50) and an end at (300, 50) put the labels at
                        // (104, 52) and (287, 52).
                        switch (tt)
                        {
                            case "B":

                                stpVector = new Vector3d(4, 2, 0);

                                endpVector = new Vector3d(-13, 2, 0);

                                break;

                            case "A":

                                stpVector = new Vector3d(4, 2, 0);

                                endpVector = new Vector3d(-13, 2, 0);

                                break;



                            default:
                                {

                                    stpVector = new Vector3d(0, 0, 0);
                                    endpVector = new Vector3d(0, 0, 0);
                                } break;


                        }


                        // This transaction is started while tr1 is still open, so it nests inside
                        // it; its additions are kept only if tr1 commits as well.
                        Transaction tr11 = db.TransactionManager.StartTransaction();

                        using (tr11)
                        {
                            ObjectId id;
                            MText acMText = new MText();
                            // Both labels carry the same formatted number at text height 1.8,
                            // placed by their MText insertion point.
                            acMText.Location = startPoint.Add(stpVector);
                            acMText.TextHeight = 1.8;
                            acMText.Contents = pad_left_;



                            MText acMText1 = new MText();
                            acMText1.Location = endPoint.Add(endpVector);
                            acMText1.TextHeight = 1.8;
                            acMText1.Contents = pad_left_;
                            



                            BlockTable bt;
                            bt = tr11.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;



                            BlockTableRecord btr;
                            // Labels always go to model space, whichever layout the polylines are
                            // in.
                            btr = tr11.GetObject(bt[BlockTableRecord.ModelSpace],
                            OpenMode.ForWrite) as BlockTableRecord;


                            // Add the new object to Model space and the transaction
                            id = btr.AppendEntity(acMText);
                            // Registering each new MText with the transaction lets it be committed
                            // or undone together with tr11.
                            tr11.AddNewlyCreatedDBObject(acMText, true);


                            id = btr.AppendEntity(acMText1);
                            tr11.AddNewlyCreatedDBObject(acMText1, true);


                            // A record that is still empty here, for example when every matched
                            // block was skipped without a TYPE attribute, gets the six-separator
                            // placeholder.
                            if (xDataIN.Equals(""))
                            {
                                xDataIN = "||||||";

                            }

                            if (xDataOUT.Equals(""))
                            {
                                xDataOUT = "||||||";
                            }

                            // Every field was written with a trailing '|', so one is trimmed.
                            // Example: K01|A1| becomes K01|A1, and the placeholder becomes five
                            // separators, which still marks six empty fields.
                            if (xDataIN.EndsWith("|"))
                                xDataIN = xDataIN.Remove(xDataIN.Length - 1);

                            if (xDataOUT.EndsWith("|"))
                                xDataOUT = xDataOUT.Remove(xDataOUT.Length - 1);


                            // Each label's ObjectId exists only after AppendEntity, so this step
                            // has to come after both appends.
                            xDataClass xd = new xDataClass();
                            if (side.Equals("OUT"))
                            {

                                // The arguments go in the order number, start-side record,
                                // end-side record, label id, and both labels receive the same
                                // values.
                                xd.AttachXDataToSelectionSetObjects(xDataNumber, xDataOUT, xDataIN, acMText.ObjectId);
                                xd.AttachXDataToSelectionSetObjects(xDataNumber, xDataOUT, xDataIN, acMText1.ObjectId);
                            }
                            else
                            {
                                xd.AttachXDataToSelectionSetObjects(xDataNumber, xDataOUT, xDataIN, acMText.ObjectId);
                                xd.AttachXDataToSelectionSetObjects(xDataNumber, xDataOUT, xDataIN, acMText1.ObjectId);
                            }


                            // Commits this polyline's labels before the next polyline is
                            // processed.
                            tr11.Commit();
                        }
                    }

                    // MarkConf is cleared only after all polylines are labelled, because tt is
                    // derived from it inside the loop. It is static, so leaving it would carry
                    // letters into the next run.
                    MarkConf = "";


                    // tr1 is committed only when the polyline selection succeeded, and this also
                    // makes the nested label transactions permanent.
                    tr1.Commit();
                }
            }

        }






        /// <summary>
        /// Reads one entity by id in its own transaction and, for a block reference, copies naming
        /// attribute text into the static Sysname field. Any other entity makes the cast throw, and
        /// the catch leaves Sysname unchanged.
        /// </summary>
        public static void attrBR(ObjectId br_ObId)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            using (Transaction actr = acCurDb.TransactionManager.StartTransaction())
            {


                try
                {
                    BlockReference br = (BlockReference)actr.GetObject(br_ObId, OpenMode.ForRead);
                    AttributeCollection attCol = br.AttributeCollection;
                    foreach (ObjectId attId in attCol)
                    {
                        AttributeReference attrib = (AttributeReference)actr.GetObject(attId, OpenMode.ForRead);
                        // If a block has several of these tags, the last one in attribute order
                        // wins.
                        if (attrib.Tag.Equals("SYSNAME") || attrib.Tag.Equals("TERMNAME") || attrib.Tag.Equals("PATCHNAME"))
                        {
                            Sysname = attrib.TextString;
                        }


                    }

                }


                catch (InvalidCastException ex)
                {

                }
                // The transaction commits even when the cast failed, since nothing was changed.
                actr.Commit();

            }

        }

    }
}
