/*
 * Draws a device as a labelled block on a WPF Canvas, with short lines and type labels for each
 * input on the left and each output on the right. The constructor does all the work. It clears the
 * canvas and the connector lists, parses the input and output spec strings into one type entry and
 * one description entry per connector, sizes the block from the larger connector count, and then
 * adds the rectangle, lines and text. All parse results and counts live in static fields shared by
 * every instance, and each construction resets them before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;


namespace ZenvaVan
{
    public class CanvasDraw
    {
        private static int SUM_INs = 0;
        private static int SUM_OUTs = 0;
        private static int temp_ints;
        private static int temps;
        private static string Layer_INs;
        private static string Layer_OUTs;
        private static int Number;
        private static string Type;
        private static string Description;
        private static List<string> LIST_INs = new List<string>();
        private static List<string> LIST_OUTs = new List<string>();
        private static List<string> LIST_INs_Descr = new List<string>();
        private static List<string> LIST_OUTs_Descr = new List<string>();
        /// <summary>
        /// Vertical pixel spacing between connector rows. It sets the y step of every connector
        /// line and label, and it also feeds the block and canvas heights.
        /// </summary>
        private static int Between_Lines = 15;
        /// <summary>
        /// INs and OUTs are groups split by '\', each shaped "layer:count_type(description"; the
        /// string "No" gives no connectors.
        /// </summary>
        public CanvasDraw(string INs, string OUTs, Canvas BlockCanvas, string Sysname, string ShortName, string ShortModel, string Power)
        {
            //Очищаем канвас
            BlockCanvas.Children.Clear();
            //Очистка массивов
            PurgeList(LIST_INs);
            PurgeList(LIST_OUTs);
            PurgeList(LIST_INs_Descr);
            PurgeList(LIST_OUTs_Descr);
            //обнуляем счетчики
            SUM_INs = 0;
            SUM_OUTs = 0;
            //Разбиваем INs
            INs_Info_Divide(INs);
            //Разбиваем OUTs
            OUTs_Info_Divide(OUTs);
            //Задаем размер блока
            int Height_Block = 0;
            int Width_Block = 130;
            // Example: with 3 inputs and 5 outputs the larger count wins, so the height is 5*15+22
            // = 97. With no connectors at all the block is 2*15 = 30 high.
            if (SUM_INs == 0 && SUM_OUTs == 0) Height_Block = 2 * Between_Lines;
            else if(SUM_INs >= SUM_OUTs) Height_Block = SUM_INs * Between_Lines + 22;
            else Height_Block = SUM_OUTs * Between_Lines + 22;
            // Adds 45 px beyond the block height because the rectangle starts at y=20 and the name
            // and power text need room. In the 97 example the canvas is 142 high.
            BlockCanvas.Height = (Height_Block + 3*Between_Lines);
            //Заполняем выбранный канвас       
            Rectangle myRect = new Rectangle();
            myRect.Stroke = Brushes.Black;
            myRect.Fill = Brushes.White;
            myRect.Width = Width_Block;
            myRect.Height = Height_Block;
            //рисуем блок
            BlockCanvas.Children.Add(myRect);
            Canvas.SetLeft(myRect, 100);
            Canvas.SetTop(myRect, 20);
            Text(105, 5, Sysname, BlockCanvas, "Center");
            //рисуем линии на входы
            for (int i = 0; i < SUM_INs; i++)
            { Line lineLInput = new Line();
                lineLInput.Stroke = Brushes.Black;
                lineLInput.X1 = 85;
                lineLInput.X2 = 100;
                lineLInput.Y1 = 41 + i * Between_Lines;
                lineLInput.Y2 = 41 + i * Between_Lines;
                lineLInput.StrokeThickness = 1;
                BlockCanvas.Children.Add(lineLInput);
            }
            //рисуем линии на выходы
            for (int i = 0; i < SUM_OUTs; i++)
            {
                Line lineLInput = new Line();
                lineLInput.Stroke = Brushes.Black;
                // The rectangle spans x=100 to 230, so output stubs stick out 15 px from its right
                // edge, mirroring the inputs.
                lineLInput.X1 = 230;
                lineLInput.X2 = 245;
                lineLInput.Y1 = 41 + i * Between_Lines;
                lineLInput.Y2 = 41 + i * Between_Lines;
                lineLInput.StrokeThickness = 1;
                BlockCanvas.Children.Add(lineLInput);
            }
            //пишем текст
            Text(105, 17, ShortName, BlockCanvas, "Center");
            Text(105, 25, ShortModel, BlockCanvas, "Center");
            Text(105, Height_Block+5, Power + " W", BlockCanvas, "Center");
            //пишем текст на входы
            for (int i = 0; i < SUM_INs; i++)
            { 
                // Each text box is 120 wide, so right-aligning at x=-25 ends input type labels at
                // x=95, near the stub. The y offset of 27 puts each label 14 px above its line at
                // 41+i*15.
                Text(-25, 27 + i * Between_Lines, LIST_INs.ElementAt(i).ToString(), BlockCanvas, "Right");
            }
            // The lists are emptied once drawn, so the static lists hold nothing between drawings.
            LIST_INs.Clear();
            //пишем текст на выходы
            for (int i = 0; i < SUM_OUTs; i++)
            {
                Text(235, 27 + i * Between_Lines, LIST_OUTs.ElementAt(i).ToString(), BlockCanvas, "Left");
            }
            LIST_OUTs.Clear();
            //пишем описание входов
            for (int i = 0; i < SUM_INs; i++)
            {
                // Input and output descriptions share the same 120-wide box starting at x=105,
                // inside the rectangle. Inputs are left-aligned and outputs right-aligned, so both
                // descriptions of one row fit in the block at opposite sides, 6 px below the type
                // label.
                Text(105, 33 + i * Between_Lines, LIST_INs_Descr.ElementAt(i).ToString(), BlockCanvas, "Left");
            }
            LIST_INs_Descr.Clear();
            //пишем описание выходов
            for (int i = 0; i < SUM_OUTs; i++)
            {
                Text(105, 33 + i * Between_Lines, LIST_OUTs_Descr.ElementAt(i).ToString(), BlockCanvas, "Right");
            }
            LIST_OUTs_Descr.Clear();
        }
        /// <summary>
        /// Splits the spec on '\' into groups and passes the part after the first ':' of each group
        /// to Inputs. The text before the ':' is stored but not used in the drawing. The "No" test
        /// runs before parsing, so with "No" SUM_INs stays 0.
        /// </summary>
        private void INs_Info_Divide(string INs)
        {
            string[] words = INs.Split('\\');
            SUM_INs = 0;
            foreach (string word in words)
            {
                string[] temp_words = word.Split(':');
                Layer_INs = temp_words[0];
                // Only the whole string "No" means no inputs; "No" inside a description does not.
                if (INs.Equals("No")) return;
                Inputs(temp_words);
            }
        }
        /// <summary>
        /// Traced on the part "2_HDMI(Input": the count is 2, the type is "HDMI", and the
        /// descriptions become "Input 1" and "Input 2". With a count of 1 the description has no
        /// number. A part with no '_' or '(' raises IndexOutOfRangeException, and a count that is
        /// not a number raises FormatException. Only the text between the first and second '(' is
        /// kept.
        /// </summary>
        private void Inputs(string[] temp_words)
        {
            string[] temp_words2 = temp_words[1].Split('_');
            Number = Convert.ToInt32(temp_words2[0]);
            SUM_INs += Number;
            temp_words2 = temp_words2[1].Split('(');
            Type = temp_words2[0];
            for (int j = 0; j < Number; j++) LIST_INs.Add(Type);
            Description = temp_words2[1];
            for (int j = 0; j < Number; j++)
            {
                if (Number > 1) LIST_INs_Descr.Add(Description + " " + (j + 1).ToString());
                else LIST_INs_Descr.Add(Description);
            }
        }
        /// <summary>
        /// Does the same as INs_Info_Divide for outputs, filling SUM_OUTs and the output lists.
        /// </summary>
        private void OUTs_Info_Divide(string OUTs)
        {
            string[] words = OUTs.Split('\\');
            SUM_OUTs = 0;
            foreach (string word in words)
            {
                string[] temp_words = word.Split(':');
                Layer_OUTs = temp_words[0];
                // As for inputs, only the whole string "No" means no outputs.
                if (OUTs.Equals("No")) return;
                Outputs(temp_words);
            }
        }
        /// <summary>
        /// Mirrors Inputs. For example, "1_SDI(Out" adds type "SDI" with the description "Out" and
        /// no number.
        /// </summary>
        private void Outputs(string[] temp_words)
        {
            string[] temp_words2 = temp_words[1].Split('_');
            Number = Convert.ToInt32(temp_words2[0]);
            SUM_OUTs += Number;
            temp_words2 = temp_words2[1].Split('(');
            Type = temp_words2[0];
            for (int j = 0; j < Number; j++) LIST_OUTs.Add(Type);
            Description = temp_words2[1];
            for (int j = 0; j < Number; j++)
            {
                if (Number > 1) LIST_OUTs_Descr.Add(Description + " " + (j + 1).ToString());
                else LIST_OUTs_Descr.Add(Description);
            }
        }
        /// <summary>
        /// Adds a 120-wide, size-10 black TextBlock with its top-left corner at (x, y). Only
        /// "Right", "Left" and "Center" change the alignment; any other string keeps the default.
        /// </summary>
        private void Text(double x, double y, string text, Canvas BlockCanvas, string Alignment)
        {
            TextBlock textBlock = new TextBlock(new Run());
            textBlock.Width = 120;
            textBlock.FontSize = 10;
            textBlock.Text = text;
            if (Alignment.Equals("Right"))
            {
                textBlock.TextAlignment = TextAlignment.Right;
            }
            if (Alignment.Equals("Left"))
            {
                textBlock.TextAlignment = TextAlignment.Left;
            }
            if (Alignment.Equals("Center"))
            {
                textBlock.HorizontalAlignment = HorizontalAlignment.Center;
                textBlock.TextAlignment = TextAlignment.Center;
            }
            textBlock.Foreground = new SolidColorBrush(Color.FromRgb(0, 0, 0));//Цвет текста у символа   
            Canvas.SetLeft(textBlock, x);
            Canvas.SetTop(textBlock, y);
            BlockCanvas.Children.Add(textBlock);
        }
        private void PurgeList(List<string> ConnectorList)
        {
            // Removing from the end empties the list, so no entries of an earlier drawing remain.
            for (int i = ConnectorList.Count() - 1; i >= 0; i--) ConnectorList.RemoveAt(i);
        }
    }
}
