/*
 * Lets the user create or edit a device record made of eight main fields plus up to 13 input rows
 * and 13 output rows, each row holding a layer, quantity, connector and description. Complete rows
 * are serialized for each direction as Layer:Quantity_Connector(Description segments joined by
 * backslashes, or as "No", and the editing constructor parses such strings back into rows. Test
 * passes the strings to CanvasDraw for a preview. Add asks before replacing an existing model,
 * then deletes and inserts into a SQLite file. Each click fills static row lists through
 * CheckInfosIn and CheckInfosOut, reads them by index, then clears them.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SQLite;




namespace ZenvaVan
{
    /// <summary>
    /// Логика взаимодействия для CreateDevice.xaml
    /// </summary>
    public partial class CreateDevice : Window
    {
        /// <summary>
        /// The ten layer names that every row combo box shows. Both constructors clear and refill
        /// this list before binding it. The position of a name here is the SelectedIndex the
        /// editing constructor picks for it, from VideoD at 0 to Data at 9. Because the list is
        /// static, every open window of this type binds to the same list instance.
        /// </summary>
        private static List<string> Layers = new List<string>();
        /// <summary>
        /// Per-click row lists. CheckInfosIn appends the controls of the 13 fixed input rows here
        /// and to the three lists below, so index i in all four lists is the same row. The click
        /// handlers read these lists and then clear them, so between clicks they are expected to be
        /// empty.
        /// </summary>
        private static List<ComboBox> Layer_Input = new List<ComboBox>();
        private static List<TextBox> Quantity_Input = new List<TextBox>();
        private static List<TextBox> Connector_Input = new List<TextBox>();
        private static List<TextBox> Description_Input = new List<TextBox>();
        /// <summary>
        /// Kept at the same indexes as the four input row lists, because Button_Delete_Input_Click
        /// removes the same position from all six lists at once.
        /// </summary>
        private static List<Button> Button_Add_Input = new List<Button>();
        private static List<Button> Button_Delete_Input = new List<Button>();
        /// <summary>
        /// Cleared by the blank-form constructor together with Offset_Out_Counter.
        /// </summary>
        private static List<int> Offset_In_Counter = new List<int>();
        /// <summary>
        /// Output counterparts of the input row lists. CheckInfosOut appends the 13 fixed output
        /// rows, and Button_Add_Line_output_Click appends rows it creates, so these lists can grow
        /// past 13. The output loops therefore run to Layer_Output.Count instead of a fixed 13.
        /// </summary>
        private static List<ComboBox> Layer_Output = new List<ComboBox>();
        private static List<TextBox> Quantity_Output = new List<TextBox>();
        private static List<TextBox> Connector_Output = new List<TextBox>();
        private static List<TextBox> Description_Output = new List<TextBox>();
        private static List<Button> Button_Add_Output = new List<Button>();
        private static List<Button> Button_Delete_Output = new List<Button>();
        private static List<int> Offset_Out_Counter = new List<int>();
        /// <summary>
        /// Layer part of the segment that INs_Info_Divide parsed most recently; Layer_OUTs holds
        /// the same for OUTs_Info_Divide.
        /// </summary>
        private static string Layer_INs;
        private static string Layer_OUTs;
        /// <summary>
        /// Scratch values for the segment being parsed, shared by Inputs and Outputs. Number is the
        /// quantity before '_', Type is the connector before '(', and Description is the piece
        /// after it.
        /// </summary>
        private static int Number;
        private static string Type;
        private static string Description;

        /// <summary>
        /// Indexes of the rows whose four fields were all filled on the current click, in row
        /// order. For example, if only rows 0 and 3 are complete, this list holds 0 and 3 and the
        /// serialized string has two segments.
        /// </summary>
        private static List<int> InsInfo = new List<int>();
        private static List<int> OutsInfo = new List<int>();
        /// <summary>
        /// Input parse results, aligned by index with LIST_INs, LIST_INs_Descr and
        /// LIST_INS_Numbers. When the stored string is exactly "No", this list gets a single "No"
        /// entry while the other three stay empty.
        /// </summary>
        private static List<string> List_INs_Layers = new List<string>();
        private static List<string> List_OUTs_Layers = new List<string>();
        /// <summary>
        /// Database name without its extension. It is also stored in the Manufacturer column, and
        /// the connection opens the file Database_local.xml inside Address_Of_Bases.
        /// </summary>
        private static string Database_local = "";
        /// <summary>
        /// Table that the existence check, the DELETE and the INSERT all target.
        /// </summary>
        private static string Table_local = "";
        /// <summary>
        /// Serialized input rows, rebuilt from empty on each Test or Add click.
        /// </summary>
        private static string INs = "";
        private static string OUTs = "";

        /// <summary>
        /// Folder that holds the database files; it is set by both constructors and read by every
        /// connection string and by the SoftOptions dialog.
        /// </summary>
        private static string Address_Of_Bases = "";




        /// <summary>
        /// Row position used by Button_Delete_Input_Click. The blank-form constructor resets it to
        /// 0.
        /// </summary>
        private static int Offset_Int_Counter = 0;
        /// <summary>
        /// Number of output rows Button_Add_Line_output_Click has created since the blank-form
        /// constructor reset it. It sets each new row's vertical margin and name suffix.
        /// </summary>
        private static int Offset_Int_Counter_Out = 0;
        /// <summary>
        /// Total of the parsed quantities. For example, the input string
        /// VideoD:2_BNC(In1\LAN:1_RJ45(Ctl gives 3. It is reset at the start of each parse, and
        /// SUM_OUTs does the same for outputs.
        /// </summary>
        private static int SUM_INs = 0;
        private static int SUM_OUTs = 0;
        /// <summary>
        /// Connector types parsed from each segment, in segment order.
        /// </summary>
        private static List<string> LIST_INs = new List<string>();
        private static List<string> LIST_OUTs = new List<string>();
        /// <summary>
        /// Descriptions parsed from each segment, that is, the text after the first '('.
        /// </summary>
        private static List<string> LIST_INs_Descr = new List<string>();
        private static List<string> LIST_OUTs_Descr = new List<string>();
        /// <summary>
        /// Quantities stored as strings after a round trip through Convert.ToInt32, so a stored
        /// "02" comes back into the box as "2".
        /// </summary>
        private static List<string> LIST_INS_Numbers = new List<string>();
        private static List<string> LIST_OUTS_Numbers = new List<string>();

        /// <summary>
        /// Per-window lists of the 13 fixed input row controls in row order. AddingToListIns fills
        /// them so the editing constructor can fill row i by index, and the constructor clears them
        /// when it is done.
        /// </summary>
        private List<ComboBox> Combobox_Layer_Input = new List<ComboBox>();
        private List<TextBox> TextBox_Quantity_Input = new List<TextBox>();
        private List<TextBox> TextBox_Conn_Input = new List<TextBox>();
        private List<TextBox> TextBox_Descr_Input = new List<TextBox>();
        /// <summary>
        /// Output counterparts, filled by AddingToListOuts and used the same way for the output
        /// rows.
        /// </summary>
        private List<ComboBox> Combobox_Layer_Output = new List<ComboBox>();
        private List<TextBox> TextBox_Quantity_Output = new List<TextBox>();
        private List<TextBox> TextBox_Conn_Output = new List<TextBox>();
        private List<TextBox> TextBox_Descr_Output = new List<TextBox>();



        /// <summary>
        /// Opens an empty form. The static row lists and counters are reset here because they keep
        /// values from any earlier window of this type, and the layer list is rebuilt and bound to
        /// all 26 combo boxes.
        /// </summary>
        public CreateDevice(string Database, string Table, string Address_Of_Bases_From_Outer)
        {
            // InitializeComponent must run first, because every named control used below exists
            // only after it.
            InitializeComponent();
            // Both actions stay disabled until SetButton finds all eight main fields filled.
            BTN_Add_To_Base.IsEnabled = false;
            BTN_Test_Block.IsEnabled = false;
            // Paste on these boxes is taken over by OnCancelPaste, which marks it handled and does nothing.
            // This blocks pasting text that would get past the per-key PreviewTextInput filters.
            TextBox_ShortName.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_ShortModel.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Sysname.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Width.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Height.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Depth.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Power.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Input_0.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Input_1.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Input_2.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Input_3.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Input_4.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Input_5.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Input_6.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Input_7.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Input_8.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Input_9.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Input_10.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Input_11.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Input_12.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Input_0.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Input_1.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Input_2.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Input_3.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Input_4.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Input_5.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Input_6.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Input_7.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Input_8.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Input_9.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Input_10.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Input_11.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Input_12.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Input_0.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Input_1.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Input_2.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Input_3.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Input_4.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Input_5.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Input_6.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Input_7.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Input_8.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Input_9.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Input_10.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Input_11.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Input_12.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));

            TextBox_Quantity_Output_0.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Output_1.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Output_2.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Output_3.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Output_4.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Output_5.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Output_6.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Output_7.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Output_8.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Output_9.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Output_10.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Output_11.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Quantity_Output_12.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Output_0.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Output_1.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Output_2.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Output_3.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Output_4.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Output_5.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Output_6.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Output_7.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Output_8.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Output_9.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Output_10.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Output_11.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Conn_Output_12.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Output_0.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Output_1.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Output_2.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Output_3.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Output_4.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Output_5.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Output_6.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Output_7.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Output_8.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Output_9.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Output_10.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Output_11.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            TextBox_Descr_Output_12.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Paste, OnCancelPaste));
            // Static counters and lists still hold whatever an earlier window left, so they are
            // emptied before this window uses them.
            Offset_Int_Counter = 0;
            Offset_Int_Counter_Out = 0;
            Offset_In_Counter.Clear();
            Offset_Out_Counter.Clear();

            Layer_Input.Clear();//1
            Quantity_Input.Clear();//2
            Connector_Input.Clear();//3
            Description_Input.Clear();//4

            Layer_Output.Clear();
            Quantity_Output.Clear();
            Connector_Output.Clear();
            Description_Output.Clear();
            // These three are stored statically; every later database call and the SoftOptions
            // dialog read them from here.
            Address_Of_Bases = Address_Of_Bases_From_Outer;
            Database_local = Database;
            Table_local = Table;
            // Cleared first so that building another window does not add the ten names a second
            // time.
            Layers.Clear();
            Layers.Add("VideoD");
            Layers.Add("VideoA");
            Layers.Add("AudioD");
            Layers.Add("AudioA");
            Layers.Add("LAN");
            Layers.Add("CTRL");
            Layers.Add("Sync");
            Layers.Add("PWR");
            Layers.Add("Fibre");
            Layers.Add("Data");
            // All 26 combo boxes share this one list, so index j means the same layer in every
            // row.
            Combobox_Layer_Input_0.ItemsSource = Layers;
            Combobox_Layer_Output_0.ItemsSource = Layers;
            Combobox_Layer_Input_1.ItemsSource = Layers;
            Combobox_Layer_Output_1.ItemsSource = Layers;
            Combobox_Layer_Input_2.ItemsSource = Layers;
            Combobox_Layer_Output_2.ItemsSource = Layers;
            Combobox_Layer_Input_3.ItemsSource = Layers;
            Combobox_Layer_Output_3.ItemsSource = Layers;
            Combobox_Layer_Input_4.ItemsSource = Layers;
            Combobox_Layer_Output_4.ItemsSource = Layers;
            Combobox_Layer_Input_5.ItemsSource = Layers;
            Combobox_Layer_Output_5.ItemsSource = Layers;
            Combobox_Layer_Input_6.ItemsSource = Layers;
            Combobox_Layer_Output_6.ItemsSource = Layers;
            Combobox_Layer_Input_7.ItemsSource = Layers;
            Combobox_Layer_Output_7.ItemsSource = Layers;
            Combobox_Layer_Input_8.ItemsSource = Layers;
            Combobox_Layer_Output_8.ItemsSource = Layers;
            Combobox_Layer_Input_9.ItemsSource = Layers;
            Combobox_Layer_Output_9.ItemsSource = Layers;
            Combobox_Layer_Input_10.ItemsSource = Layers;
            Combobox_Layer_Output_10.ItemsSource = Layers;
            Combobox_Layer_Input_11.ItemsSource = Layers;
            Combobox_Layer_Output_11.ItemsSource = Layers;
            Combobox_Layer_Input_12.ItemsSource = Layers;
            Combobox_Layer_Output_12.ItemsSource = Layers;
        }

        /// <summary>
        /// Opens the form filled with an existing device. The eight main fields come straight from
        /// the arguments, and the INs and OUTs strings are parsed into the fixed rows. The model
        /// placed in TextBox_ShortModel is the key a later Add click uses to find the row to
        /// replace.
        /// </summary>
        public CreateDevice(string Database, string Table, string Device, string Address_Of_Bases_From_Outer, string INs, string OUTs, string ShortManuf, string Model, string Sysname, string Width, string Height, string Depth, string Power, string Comment)
        {
            InitializeComponent();
            // In this path, only TextBox_ShortName gets paste and copy cancelling; the other boxes
            // keep their default paste behavior.
            DataObject.AddPastingHandler(TextBox_ShortName, OnCancelCommand);
            DataObject.AddCopyingHandler(TextBox_ShortName, OnCancelCommand);
            BTN_Add_To_Base.IsEnabled = false;
            BTN_Test_Block.IsEnabled = false;
            // Cleared before refilling so the ten names appear once, as in the blank-form
            // constructor.
            Layers.Clear();
            Address_Of_Bases = Address_Of_Bases_From_Outer;
            Database_local = Database;
            Table_local = Table;

            Layers.Add("VideoD");
            Layers.Add("VideoA");
            Layers.Add("AudioD");
            Layers.Add("AudioA");
            Layers.Add("LAN");
            Layers.Add("CTRL");
            Layers.Add("Sync");
            Layers.Add("PWR");
            Layers.Add("Fibre");
            Layers.Add("Data");
            Combobox_Layer_Input_0.ItemsSource = Layers;
            Combobox_Layer_Output_0.ItemsSource = Layers;
            Combobox_Layer_Input_1.ItemsSource = Layers;
            Combobox_Layer_Output_1.ItemsSource = Layers;
            Combobox_Layer_Input_2.ItemsSource = Layers;
            Combobox_Layer_Output_2.ItemsSource = Layers;
            Combobox_Layer_Input_3.ItemsSource = Layers;
            Combobox_Layer_Output_3.ItemsSource = Layers;
            Combobox_Layer_Input_4.ItemsSource = Layers;
            Combobox_Layer_Output_4.ItemsSource = Layers;
            Combobox_Layer_Input_5.ItemsSource = Layers;
            Combobox_Layer_Output_5.ItemsSource = Layers;
            Combobox_Layer_Input_6.ItemsSource = Layers;
            Combobox_Layer_Output_6.ItemsSource = Layers;
            Combobox_Layer_Input_7.ItemsSource = Layers;
            Combobox_Layer_Output_7.ItemsSource = Layers;
            Combobox_Layer_Input_8.ItemsSource = Layers;
            Combobox_Layer_Output_8.ItemsSource = Layers;
            Combobox_Layer_Input_9.ItemsSource = Layers;
            Combobox_Layer_Output_9.ItemsSource = Layers;
            Combobox_Layer_Input_10.ItemsSource = Layers;
            Combobox_Layer_Output_10.ItemsSource = Layers;
            Combobox_Layer_Input_11.ItemsSource = Layers;
            Combobox_Layer_Output_11.ItemsSource = Layers;
            Combobox_Layer_Input_12.ItemsSource = Layers;
            Combobox_Layer_Output_12.ItemsSource = Layers;

            // Setting Text raises each box's TextChanged, the same as typing does.
            TextBox_ShortName.Text = ShortManuf;
            TextBox_ShortModel.Text = Model;
            TextBox_Sysname.Text = Sysname;
            TextBox_Width.Text = Width;
            TextBox_Height.Text = Height;
            TextBox_Depth.Text = Depth;
            TextBox_Power.Text = Power;
            Comment_TextBox.Text = Comment;
            // Parsing must come before the row loops, which iterate over LIST_INs and LIST_OUTs.
            // AddingToListIns and AddingToListOuts must also run before the loops, so that the box
            // lists hold the 13 rows the loops index.
            INs_Info_Divide(INs);
            OUTs_Info_Divide(OUTs);
            AddingToListIns();
            AddingToListOuts();
            // Segment i goes to fixed row i. A string with more than 13 segments would index past
            // the 13 boxes in each list.
            for (int i = 0; i < LIST_INs.Count(); i++)
            {
                // Maps the layer name to its position in Layers; for example, "LAN" gives 4. A
                // name that is not in the list leaves j at 0, so that row shows VideoD.
                string Layer_local = List_INs_Layers[i].ToString();
                int j = 0;
                if (Layer_local.Equals("VideoD")) j = 0;
                if (Layer_local.Equals("VideoA")) j = 1;
                if (Layer_local.Equals("AudioD")) j = 2;
                if (Layer_local.Equals("AudioA")) j = 3;
                if (Layer_local.Equals("LAN")) j = 4;
                if (Layer_local.Equals("CTRL")) j = 5;
                if (Layer_local.Equals("Sync")) j = 6;
                if (Layer_local.Equals("PWR")) j = 7;
                if (Layer_local.Equals("Fibre")) j = 8;
                if (Layer_local.Equals("Data")) j = 9;
                // j matches the order in which Layers was filled, so the combo box shows the
                // stored layer name.
                Combobox_Layer_Input[i].SelectedIndex = j;
                // The box lists and the parse lists are aligned by index, so row i receives
                // quantity, connector and description from the same segment.
                TextBox_Quantity_Input[i].Text = LIST_INS_Numbers[i];
                TextBox_Conn_Input[i].Text = LIST_INs[i];
                TextBox_Descr_Input[i].Text = LIST_INs_Descr[i];
            }

            // Same mapping for the output rows, driven by the parsed OUTs lists.
            for (int i = 0; i < LIST_OUTs.Count(); i++)
            {
                string Layer_local = List_OUTs_Layers[i].ToString();
                int j = 0;
                if (Layer_local.Equals("VideoD")) j = 0;
                if (Layer_local.Equals("VideoA")) j = 1;
                if (Layer_local.Equals("AudioD")) j = 2;
                if (Layer_local.Equals("AudioA")) j = 3;
                if (Layer_local.Equals("LAN")) j = 4;
                if (Layer_local.Equals("CTRL")) j = 5;
                if (Layer_local.Equals("Sync")) j = 6;
                if (Layer_local.Equals("PWR")) j = 7;
                if (Layer_local.Equals("Fibre")) j = 8;
                if (Layer_local.Equals("Data")) j = 9;
                // Same index-to-layer rule as for the inputs, so an unknown name again shows
                // VideoD.
                Combobox_Layer_Output[i].SelectedIndex = j;
                TextBox_Quantity_Output[i].Text = LIST_OUTS_Numbers[i];
                TextBox_Conn_Output[i].Text = LIST_OUTs[i];
                TextBox_Descr_Output[i].Text = LIST_OUTs_Descr[i];
                
                }
            // The per-window box lists and the static parse results are cleared so that a later
            // construction, which appends to them again, starts from empty.
            Combobox_Layer_Input.Clear();//1
            TextBox_Quantity_Input.Clear();//2
            TextBox_Conn_Input.Clear();//3
            TextBox_Descr_Input.Clear();//4

            Combobox_Layer_Output.Clear();
            TextBox_Quantity_Output.Clear();
            TextBox_Conn_Output.Clear();
            TextBox_Descr_Output.Clear();

            LIST_INs.Clear();
            LIST_INs_Descr.Clear();
            List_INs_Layers.Clear();
            LIST_INS_Numbers.Clear();

            LIST_OUTs.Clear();
            LIST_OUTs_Descr.Clear();
            List_OUTs_Layers.Clear();
            LIST_OUTS_Numbers.Clear();

        }
        /// <summary>
        /// Appends the 13 fixed input row controls in row order, so index i across the four lists
        /// is row i. It does not clear first, so calling it twice would give 26 entries, with rows
        /// 0 to 12 still at the front.
        /// </summary>
        private void AddingToListIns()
        {
            Combobox_Layer_Input.Add(Combobox_Layer_Input_0);    //1
            Combobox_Layer_Input.Add(Combobox_Layer_Input_1);    //1
            Combobox_Layer_Input.Add(Combobox_Layer_Input_2);    //1
            Combobox_Layer_Input.Add(Combobox_Layer_Input_3);    //1
            Combobox_Layer_Input.Add(Combobox_Layer_Input_4);    //1
            Combobox_Layer_Input.Add(Combobox_Layer_Input_5);    //1
            Combobox_Layer_Input.Add(Combobox_Layer_Input_6);    //1
            Combobox_Layer_Input.Add(Combobox_Layer_Input_7);    //1
            Combobox_Layer_Input.Add(Combobox_Layer_Input_8);    //1
            Combobox_Layer_Input.Add(Combobox_Layer_Input_9);    //1
            Combobox_Layer_Input.Add(Combobox_Layer_Input_10);    //1
            Combobox_Layer_Input.Add(Combobox_Layer_Input_11);    //1
            Combobox_Layer_Input.Add(Combobox_Layer_Input_12);    //1

            TextBox_Quantity_Input.Add(TextBox_Quantity_Input_0);     //2   
            TextBox_Quantity_Input.Add(TextBox_Quantity_Input_1);     //2
            TextBox_Quantity_Input.Add(TextBox_Quantity_Input_2);     //2
            TextBox_Quantity_Input.Add(TextBox_Quantity_Input_3);     //2
            TextBox_Quantity_Input.Add(TextBox_Quantity_Input_4);     //2
            TextBox_Quantity_Input.Add(TextBox_Quantity_Input_5);     //2
            TextBox_Quantity_Input.Add(TextBox_Quantity_Input_6);     //2
            TextBox_Quantity_Input.Add(TextBox_Quantity_Input_7);     //2
            TextBox_Quantity_Input.Add(TextBox_Quantity_Input_8);     //2
            TextBox_Quantity_Input.Add(TextBox_Quantity_Input_9);     //2
            TextBox_Quantity_Input.Add(TextBox_Quantity_Input_10);     //2
            TextBox_Quantity_Input.Add(TextBox_Quantity_Input_11);     //2
            TextBox_Quantity_Input.Add(TextBox_Quantity_Input_12);     //2

            TextBox_Conn_Input.Add(TextBox_Conn_Input_0);    //3
            TextBox_Conn_Input.Add(TextBox_Conn_Input_1);    //3
            TextBox_Conn_Input.Add(TextBox_Conn_Input_2);    //3
            TextBox_Conn_Input.Add(TextBox_Conn_Input_3);    //3
            TextBox_Conn_Input.Add(TextBox_Conn_Input_4);    //3
            TextBox_Conn_Input.Add(TextBox_Conn_Input_5);    //3
            TextBox_Conn_Input.Add(TextBox_Conn_Input_6);    //3
            TextBox_Conn_Input.Add(TextBox_Conn_Input_7);    //3
            TextBox_Conn_Input.Add(TextBox_Conn_Input_8);    //3
            TextBox_Conn_Input.Add(TextBox_Conn_Input_9);    //3
            TextBox_Conn_Input.Add(TextBox_Conn_Input_10);    //3
            TextBox_Conn_Input.Add(TextBox_Conn_Input_11);    //3
            TextBox_Conn_Input.Add(TextBox_Conn_Input_12);    //3

            TextBox_Descr_Input.Add(TextBox_Descr_Input_0);      //4
            TextBox_Descr_Input.Add(TextBox_Descr_Input_1);      //4
            TextBox_Descr_Input.Add(TextBox_Descr_Input_2);      //4
            TextBox_Descr_Input.Add(TextBox_Descr_Input_3);      //4
            TextBox_Descr_Input.Add(TextBox_Descr_Input_4);      //4
            TextBox_Descr_Input.Add(TextBox_Descr_Input_5);      //4
            TextBox_Descr_Input.Add(TextBox_Descr_Input_6);      //4
            TextBox_Descr_Input.Add(TextBox_Descr_Input_7);      //4
            TextBox_Descr_Input.Add(TextBox_Descr_Input_8);      //4
            TextBox_Descr_Input.Add(TextBox_Descr_Input_9);      //4
            TextBox_Descr_Input.Add(TextBox_Descr_Input_10);      //4
            TextBox_Descr_Input.Add(TextBox_Descr_Input_11);      //4
            TextBox_Descr_Input.Add(TextBox_Descr_Input_12);      //4
        }
        /// <summary>
        /// Output counterpart of AddingToListIns, with the same ordering rule.
        /// </summary>
        private void AddingToListOuts()
            
        {
            Combobox_Layer_Output.Add(Combobox_Layer_Output_0);
            Combobox_Layer_Output.Add(Combobox_Layer_Output_1);
            Combobox_Layer_Output.Add(Combobox_Layer_Output_2);
            Combobox_Layer_Output.Add(Combobox_Layer_Output_3);
            Combobox_Layer_Output.Add(Combobox_Layer_Output_4);
            Combobox_Layer_Output.Add(Combobox_Layer_Output_5);
            Combobox_Layer_Output.Add(Combobox_Layer_Output_6);
            Combobox_Layer_Output.Add(Combobox_Layer_Output_7);
            Combobox_Layer_Output.Add(Combobox_Layer_Output_8);
            Combobox_Layer_Output.Add(Combobox_Layer_Output_9);
            Combobox_Layer_Output.Add(Combobox_Layer_Output_10);
            Combobox_Layer_Output.Add(Combobox_Layer_Output_11);
            Combobox_Layer_Output.Add(Combobox_Layer_Output_12);

            TextBox_Quantity_Output.Add(TextBox_Quantity_Output_0);
            TextBox_Quantity_Output.Add(TextBox_Quantity_Output_1);
            TextBox_Quantity_Output.Add(TextBox_Quantity_Output_2);
            TextBox_Quantity_Output.Add(TextBox_Quantity_Output_3);
            TextBox_Quantity_Output.Add(TextBox_Quantity_Output_4);
            TextBox_Quantity_Output.Add(TextBox_Quantity_Output_5);
            TextBox_Quantity_Output.Add(TextBox_Quantity_Output_6);
            TextBox_Quantity_Output.Add(TextBox_Quantity_Output_7);
            TextBox_Quantity_Output.Add(TextBox_Quantity_Output_8);
            TextBox_Quantity_Output.Add(TextBox_Quantity_Output_9);
            TextBox_Quantity_Output.Add(TextBox_Quantity_Output_10);
            TextBox_Quantity_Output.Add(TextBox_Quantity_Output_11);
            TextBox_Quantity_Output.Add(TextBox_Quantity_Output_12);

            TextBox_Conn_Output.Add(TextBox_Conn_Output_0);
            TextBox_Conn_Output.Add(TextBox_Conn_Output_1);
            TextBox_Conn_Output.Add(TextBox_Conn_Output_2);
            TextBox_Conn_Output.Add(TextBox_Conn_Output_3);
            TextBox_Conn_Output.Add(TextBox_Conn_Output_4);
            TextBox_Conn_Output.Add(TextBox_Conn_Output_5);
            TextBox_Conn_Output.Add(TextBox_Conn_Output_6);
            TextBox_Conn_Output.Add(TextBox_Conn_Output_7);
            TextBox_Conn_Output.Add(TextBox_Conn_Output_8);
            TextBox_Conn_Output.Add(TextBox_Conn_Output_9);
            TextBox_Conn_Output.Add(TextBox_Conn_Output_10);
            TextBox_Conn_Output.Add(TextBox_Conn_Output_11);
            TextBox_Conn_Output.Add(TextBox_Conn_Output_12);

            TextBox_Descr_Output.Add(TextBox_Descr_Output_0);
            TextBox_Descr_Output.Add(TextBox_Descr_Output_1);
            TextBox_Descr_Output.Add(TextBox_Descr_Output_2);
            TextBox_Descr_Output.Add(TextBox_Descr_Output_3);
            TextBox_Descr_Output.Add(TextBox_Descr_Output_4);
            TextBox_Descr_Output.Add(TextBox_Descr_Output_5);
            TextBox_Descr_Output.Add(TextBox_Descr_Output_6);
            TextBox_Descr_Output.Add(TextBox_Descr_Output_7);
            TextBox_Descr_Output.Add(TextBox_Descr_Output_8);
            TextBox_Descr_Output.Add(TextBox_Descr_Output_9);
            TextBox_Descr_Output.Add(TextBox_Descr_Output_10);
            TextBox_Descr_Output.Add(TextBox_Descr_Output_11);
            TextBox_Descr_Output.Add(TextBox_Descr_Output_12);
        }
        /// <summary>
        /// Splits a stored input string into the per-row lists. Segments are separated by a
        /// backslash, and each has the form Layer:Quantity_Connector(Description. For example,
        /// VideoD:2_BNC(In1\LAN:1_RJ45(Ctl gives layers VideoD and LAN, quantities 2 and 1,
        /// connectors BNC and RJ45, and descriptions In1 and Ctl.
        /// </summary>
        private void INs_Info_Divide(string INs)
        {
            string[] words = INs.Split('\\');
            string[] temp_words;
            int i = 0;
            // Reset so that the sum covers only this string.
            SUM_INs = 0;
            while (i < words.Count())
            {
                string temp = words[i];
                // The layer is recorded before the "No" check, which is why a "No" string still
                // leaves one entry in List_INs_Layers.
                temp_words = temp.Split(':');
                Layer_INs = temp_words[0];
                List_INs_Layers.Add(Layer_INs);
                // The test is on the whole string, so only an exact "No" ends parsing. Any other
                // string needs ':', '_' and '(' in every segment, or the indexing in Inputs
                // throws.
                if (!INs.Equals("No"))
                {
                    Inputs(temp_words);
                    i++;
                }
                else return;
            }
        }
        /// <summary>
        /// Parses the part of one segment after ':'. The text before the first '_' must be an
        /// integer for Convert.ToInt32, and the text after it is split at '(' into connector type
        /// and description. With 2_BNC(In1, Number is 2, Type is BNC, Description is In1, and
        /// SUM_INs grows by 2.
        /// </summary>
        private void Inputs(string[] temp_words)
        {
            string temp = temp_words[1];
            temp_words = temp.Split('_');
            Number = Convert.ToInt32(temp_words[0]);

            LIST_INS_Numbers.Add(Number.ToString());

            SUM_INs = SUM_INs + Number;
            // Only the piece right after the first '_' is kept, so the connector and description
            // must not contain another '_'.
            temp = temp_words[1];
            temp_words = temp.Split('(');
            Type = temp_words[0];
            LIST_INs.Add(Type);
            // Only the piece between the first and any second '(' becomes the description; the
            // format has no closing parenthesis.
            Description = temp_words[1];
            LIST_INs_Descr.Add(Description);
        }

        /// <summary>
        /// Same parsing as INs_Info_Divide, applied to the output string; it fills the output lists
        /// and SUM_OUTs.
        /// </summary>
        private void OUTs_Info_Divide(string OUTs)
        {
            string[] words = OUTs.Split('\\');
            string[] temp_words;
            int i = 0;
            SUM_OUTs = 0;
            while (i < words.Count())
            {
                string temp = words[i];
                temp_words = temp.Split(':');
                Layer_OUTs = temp_words[0];
                List_OUTs_Layers.Add(Layer_OUTs);
                // As for inputs, only an exact "No" stops parsing after recording one "No" layer.
                if (!OUTs.Equals("No"))
                {
                    Outputs(temp_words);
                    i++;
                }
                else return;
            }
        }
        /// <summary>
        /// Output counterpart of Inputs. It overwrites the same Number, Type and Description
        /// scratch fields.
        /// </summary>
        private void Outputs(string[] temp_words)
        {
            string temp = temp_words[1];
            temp_words = temp.Split('_');
            Number = Convert.ToInt32(temp_words[0]);

            LIST_OUTS_Numbers.Add(Number.ToString());

            SUM_OUTs = SUM_OUTs + Number;
            temp = temp_words[1];
            temp_words = temp.Split('(');
            Type = temp_words[0];
            LIST_OUTs.Add(Type);
            Description = temp_words[1];
            LIST_OUTs_Descr.Add(Description);
        }

        private void Combobox_Layer_Input_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Serializes the complete rows as BTN_Add_To_Base_Click does and passes the strings, with
        /// system name, short name, model and power, to CanvasDraw, which draws on
        /// Block_Canvas_Create. Nothing is written to the database. A row counts only when its
        /// layer, quantity, connector and description are all non-empty, and incomplete rows are
        /// skipped without notice.
        /// </summary>
        private void BTN_Test_Block_Click(object sender, RoutedEventArgs e)
        {
            // Start from empty strings, because these static fields still hold the previous
            // click's result.
            OUTs = "";
            INs = "";
                // CheckInfosIn must run before the loop, which reads Layer_Input[0] to [12].
                CheckInfosIn();
            // j counts complete input rows and t counts complete output rows; for example, rows 0
            // and 2 complete gives j = 2 and InsInfo {0, 2}.
            int j = 0, t = 0;
            for (int i = 0; i < 13; i++)
                if (Layer_Input[i].Text.Equals("") || Quantity_Input[i].Text.Equals("") || Connector_Input[i].Text.Equals("") || Description_Input[i].Text.Equals(""));
                else { j++; InsInfo.Add(i); }
            // A backslash follows every segment except the last. For example, two complete rows
            // give VideoD:2_BNC(In1\LAN:1_RJ45(Ctl.
            for (int i = 0; i < j; i++)
            {
                INs += $"{Layer_Input[InsInfo.ElementAt(i)].Text}:{Quantity_Input[InsInfo.ElementAt(i)].Text}_{Connector_Input[InsInfo.ElementAt(i)].Text}({Description_Input[InsInfo.ElementAt(i)].Text}";
                if (i != j - 1 && j != 0) INs += "\\";
            }
                // Output rows are read to the end of Layer_Output, which also holds any rows
                // Button_Add_Line_output_Click added before this call.
                CheckInfosOut();
            for (int i = 0; i < Layer_Output.Count; i++)
                if (Layer_Output[i].Text.Equals("") || Quantity_Output[i].Text.Equals("") || Connector_Output[i].Text.Equals("") || Description_Output[i].Text.Equals(""));
                else { OutsInfo.Add(i); t++; }
            for (int i = 0; i < t; i++)
            {
                // Same segment format as the inputs, with the row index taken from OutsInfo.
                OUTs += $"{Layer_Output[OutsInfo.ElementAt(i)].Text}:{Quantity_Output[OutsInfo.ElementAt(i)].Text}_{Connector_Output[OutsInfo.ElementAt(i)].Text}({Description_Output[OutsInfo.ElementAt(i)].Text}";
                if (i != t - 1 && t != 0) OUTs += "\\";
            }
            // With no complete row the string is still empty at this point, so it becomes exactly
            // "No", the marker INs_Info_Divide stops on.
            if (j == 0) INs += "No";
            if (t == 0) OUTs += "No";
            // The CanvasDraw instance is kept only in this local variable.
            CanvasDraw Canvas = new CanvasDraw(INs, OUTs, Block_Canvas_Create, TextBox_Sysname.Text, TextBox_ShortName.Text, TextBox_ShortModel.Text, TextBox_Power.Text);
            j = 0;
            t = 0;
            // Clearing here keeps the next click from appending another 13 rows on top. Without
            // it, inputs 0 to 12 would still be read correctly, but the output loop would read
            // each fixed row twice.
            InsInfo.Clear();
            OutsInfo.Clear();
            Layer_Input.Clear();//1
            Quantity_Input.Clear();//2
            Connector_Input.Clear();//3
            Description_Input.Clear();//4

            Layer_Output.Clear();
            Quantity_Output.Clear();
            Connector_Output.Clear();
            Description_Output.Clear();
        }
       
        private void BTN_Add_TB_Click(object sender, RoutedEventArgs e)
        {
            
           
        }
        private void BTN_Add_TB_Out_Click(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Creates one output row's four controls in code and appends them to the static output
        /// lists, where the next Test or Add click reads them before the 13 fixed rows. The counter
        /// advances after each call and is reset only by the blank-form constructor. A click clears
        /// the output lists, so a created row is read by one click only.
        /// </summary>
        private void Button_Add_Line_output_Click(object sender, RoutedEventArgs e)
        {

            ComboBox Layer_ComBoBox_Out = new ComboBox();
            // The name suffix is the counter plus one, so the first row created gets the suffix 1.
            Layer_ComBoBox_Out.Name = "Combobox_Layer_Output_" + (Offset_Int_Counter_Out + 1);
            // Uses the same Layers list, so its indexes match the fixed rows.
            Layer_ComBoBox_Out.ItemsSource = Layers;
            Layer_ComBoBox_Out.Height = 22;
            Layer_ComBoBox_Out.Width = 65;
            // The top margin is -235 plus 60 for each row already created: the first row uses -235
            // and the third uses -115. All four controls of one call use the same top value.
            Layer_ComBoBox_Out.Margin = new Thickness(-226, -235 + 60 * Offset_Int_Counter_Out, 10, 10);

            TextBox Quantity_TextBox_Out = new TextBox();
            Quantity_TextBox_Out.Name = "TextBox_Quantity_Out_" + (Offset_Int_Counter_Out + 1);
            Quantity_TextBox_Out.Height = 23;
            Quantity_TextBox_Out.Width = 53;
            Quantity_TextBox_Out.Margin = new Thickness(-71, -235 + 60 * Offset_Int_Counter_Out, 10, 10);

            TextBox Connector_TextBox_Out = new TextBox();
            Connector_TextBox_Out.Name = "TextBox_Conn_Output_" + (Offset_Int_Counter_Out + 1);
            Connector_TextBox_Out.Height = 23;
            Connector_TextBox_Out.Width = 70;
            Connector_TextBox_Out.Margin = new Thickness(84, -235 + 60 * Offset_Int_Counter_Out, 10, 10);

            TextBox Description_TextBox_Out = new TextBox();
            Description_TextBox_Out.Name = "TextBox_Descr_Output_" + (Offset_Int_Counter_Out + 1);
            Description_TextBox_Out.Height = 23;
            Description_TextBox_Out.Width = 107;
            Description_TextBox_Out.Margin = new Thickness(286, -235 + 60 * Offset_Int_Counter_Out, 10, 10);

            
            // The four Adds stay together so that index i in each output list is one row.
            Layer_Output.Add(Layer_ComBoBox_Out);
            Quantity_Output.Add(Quantity_TextBox_Out);
            Connector_Output.Add(Connector_TextBox_Out);
            Description_Output.Add(Description_TextBox_Out);


            Offset_Int_Counter_Out++;
        }

        private void Button_Delete_Input_Click(object sender, RoutedEventArgs e)
        {
            // The removal index follows Offset_Int_Counter, which nothing here changes; at 0 there
            // is no added row to remove.
            if (Offset_Int_Counter == 0) return;
            // All six lists lose the same position, so the remaining entries stay aligned by row.
            Layer_Input.RemoveAt(Offset_Int_Counter - 1);
            Quantity_Input.RemoveAt(Offset_Int_Counter - 1);
            Connector_Input.RemoveAt(Offset_Int_Counter - 1);
            Description_Input.RemoveAt(Offset_Int_Counter - 1);
            Button_Add_Input.RemoveAt(Offset_Int_Counter - 1);
            Button_Delete_Input.RemoveAt(Offset_Int_Counter - 1);
        }
        /// <summary>
        /// Appends the 13 fixed input rows to the static per-click lists in row order, one row's
        /// four controls at a time. It appends without clearing, so every caller clears the lists
        /// after use. The click handlers depend on index i meaning fixed row i.
        /// </summary>
        private void CheckInfosIn()
        {
            Layer_Input.Add(Combobox_Layer_Input_0);      //1
            Quantity_Input.Add(TextBox_Quantity_Input_0); //2
            Connector_Input.Add(TextBox_Conn_Input_0);    //3
            Description_Input.Add(TextBox_Descr_Input_0); //4

            Layer_Input.Add(Combobox_Layer_Input_1);      //1
            Quantity_Input.Add(TextBox_Quantity_Input_1); //2
            Connector_Input.Add(TextBox_Conn_Input_1);    //3
            Description_Input.Add(TextBox_Descr_Input_1); //4

            Layer_Input.Add(Combobox_Layer_Input_2);      //1
            Quantity_Input.Add(TextBox_Quantity_Input_2); //2
            Connector_Input.Add(TextBox_Conn_Input_2);    //3
            Description_Input.Add(TextBox_Descr_Input_2); //4

            Layer_Input.Add(Combobox_Layer_Input_3);      //1
            Quantity_Input.Add(TextBox_Quantity_Input_3); //2
            Connector_Input.Add(TextBox_Conn_Input_3);    //3
            Description_Input.Add(TextBox_Descr_Input_3); //4

            Layer_Input.Add(Combobox_Layer_Input_4);      //1
            Quantity_Input.Add(TextBox_Quantity_Input_4); //2
            Connector_Input.Add(TextBox_Conn_Input_4);    //3
            Description_Input.Add(TextBox_Descr_Input_4); //4

            Layer_Input.Add(Combobox_Layer_Input_5);      //1
            Quantity_Input.Add(TextBox_Quantity_Input_5); //2
            Connector_Input.Add(TextBox_Conn_Input_5);    //3
            Description_Input.Add(TextBox_Descr_Input_5); //4

            Layer_Input.Add(Combobox_Layer_Input_6);      //1
            Quantity_Input.Add(TextBox_Quantity_Input_6); //2
            Connector_Input.Add(TextBox_Conn_Input_6);    //3
            Description_Input.Add(TextBox_Descr_Input_6); //4

            Layer_Input.Add(Combobox_Layer_Input_7);      //1
            Quantity_Input.Add(TextBox_Quantity_Input_7); //2
            Connector_Input.Add(TextBox_Conn_Input_7);    //3
            Description_Input.Add(TextBox_Descr_Input_7); //4

            Layer_Input.Add(Combobox_Layer_Input_8);      //1
            Quantity_Input.Add(TextBox_Quantity_Input_8); //2
            Connector_Input.Add(TextBox_Conn_Input_8);    //3
            Description_Input.Add(TextBox_Descr_Input_8); //4

            Layer_Input.Add(Combobox_Layer_Input_9);      //1
            Quantity_Input.Add(TextBox_Quantity_Input_9); //2
            Connector_Input.Add(TextBox_Conn_Input_9);    //3
            Description_Input.Add(TextBox_Descr_Input_9); //4

            Layer_Input.Add(Combobox_Layer_Input_10);      //1
            Quantity_Input.Add(TextBox_Quantity_Input_10); //2
            Connector_Input.Add(TextBox_Conn_Input_10);    //3
            Description_Input.Add(TextBox_Descr_Input_10); //4

            Layer_Input.Add(Combobox_Layer_Input_11);      //1
            Quantity_Input.Add(TextBox_Quantity_Input_11); //2
            Connector_Input.Add(TextBox_Conn_Input_11);    //3
            Description_Input.Add(TextBox_Descr_Input_11); //4

            Layer_Input.Add(Combobox_Layer_Input_12);      //1
            Quantity_Input.Add(TextBox_Quantity_Input_12); //2
            Connector_Input.Add(TextBox_Conn_Input_12);    //3
            Description_Input.Add(TextBox_Descr_Input_12); //4

        }
        /// <summary>
        /// Same as CheckInfosIn for the 13 fixed output rows. Rows already in the output lists,
        /// such as those from Button_Add_Line_output_Click, keep their lower indexes and are read
        /// first.
        /// </summary>
        private void CheckInfosOut()
        {
            Layer_Output.Add(Combobox_Layer_Output_0);      //1
            Quantity_Output.Add(TextBox_Quantity_Output_0); //2
            Connector_Output.Add(TextBox_Conn_Output_0);    //3
            Description_Output.Add(TextBox_Descr_Output_0); //4

            Layer_Output.Add(Combobox_Layer_Output_1);      //1
            Quantity_Output.Add(TextBox_Quantity_Output_1); //2
            Connector_Output.Add(TextBox_Conn_Output_1);    //3
            Description_Output.Add(TextBox_Descr_Output_1); //4

            Layer_Output.Add(Combobox_Layer_Output_2);      //1
            Quantity_Output.Add(TextBox_Quantity_Output_2); //2
            Connector_Output.Add(TextBox_Conn_Output_2);    //3
            Description_Output.Add(TextBox_Descr_Output_2); //4

            Layer_Output.Add(Combobox_Layer_Output_3);      //1
            Quantity_Output.Add(TextBox_Quantity_Output_3); //2
            Connector_Output.Add(TextBox_Conn_Output_3);    //3
            Description_Output.Add(TextBox_Descr_Output_3); //4

            Layer_Output.Add(Combobox_Layer_Output_4);      //1
            Quantity_Output.Add(TextBox_Quantity_Output_4); //2
            Connector_Output.Add(TextBox_Conn_Output_4);    //3
            Description_Output.Add(TextBox_Descr_Output_4); //4

            Layer_Output.Add(Combobox_Layer_Output_5);      //1
            Quantity_Output.Add(TextBox_Quantity_Output_5); //2
            Connector_Output.Add(TextBox_Conn_Output_5);    //3
            Description_Output.Add(TextBox_Descr_Output_5); //4

            Layer_Output.Add(Combobox_Layer_Output_6);      //1
            Quantity_Output.Add(TextBox_Quantity_Output_6); //2
            Connector_Output.Add(TextBox_Conn_Output_6);    //3
            Description_Output.Add(TextBox_Descr_Output_6); //4

            Layer_Output.Add(Combobox_Layer_Output_7);      //1
            Quantity_Output.Add(TextBox_Quantity_Output_7); //2
            Connector_Output.Add(TextBox_Conn_Output_7);    //3
            Description_Output.Add(TextBox_Descr_Output_7); //4

            Layer_Output.Add(Combobox_Layer_Output_8);      //1
            Quantity_Output.Add(TextBox_Quantity_Output_8); //2
            Connector_Output.Add(TextBox_Conn_Output_8);    //3
            Description_Output.Add(TextBox_Descr_Output_8); //4

            Layer_Output.Add(Combobox_Layer_Output_9);      //1
            Quantity_Output.Add(TextBox_Quantity_Output_9); //2
            Connector_Output.Add(TextBox_Conn_Output_9);    //3
            Description_Output.Add(TextBox_Descr_Output_9); //4

            Layer_Output.Add(Combobox_Layer_Output_10);      //1
            Quantity_Output.Add(TextBox_Quantity_Output_10); //2
            Connector_Output.Add(TextBox_Conn_Output_10);    //3
            Description_Output.Add(TextBox_Descr_Output_10); //4

            Layer_Output.Add(Combobox_Layer_Output_11);      //1
            Quantity_Output.Add(TextBox_Quantity_Output_11); //2
            Connector_Output.Add(TextBox_Conn_Output_11);    //3
            Description_Output.Add(TextBox_Descr_Output_11); //4

            Layer_Output.Add(Combobox_Layer_Output_12);      //1
            Quantity_Output.Add(TextBox_Quantity_Output_12); //2
            Connector_Output.Add(TextBox_Conn_Output_12);    //3
            Description_Output.Add(TextBox_Descr_Output_12); //4

        }
        /// <summary>
        /// Serializes the rows as BTN_Test_Block_Click does, then writes the device to Table_local.
        /// If rows with the same Model exist, the user is told so and asked to confirm. Confirming
        /// deletes every such row before the insert; declining returns with nothing written.
        /// Manufacturer gets the database name, and both Model and Mod get the model box text.
        /// </summary>
        private void BTN_Add_To_Base_Click(object sender, RoutedEventArgs e)
        {
            // Reset because both fields are static and still hold the previous click's strings.
            OUTs = "";
            INs = "";
            CheckInfosIn();
            int j = 0, t = 0;
            // Exactly 13 input rows are read, so Layer_Input and the other input lists must hold
            // at least 13 entries; CheckInfosIn fills them, and the lists are cleared below so the
            // next click starts with the same 13. The output rows are read to the end of
            // Layer_Output, which also holds any row Button_Add_Line_output_Click added before
            // the 13 that CheckInfosOut adds.
            for (int i = 0; i < 13; i++)
                if (Layer_Input[i].Text.Equals("") || Quantity_Input[i].Text.Equals("") || Connector_Input[i].Text.Equals("") || Description_Input[i].Text.Equals(""));
                else { j++; InsInfo.Add(i); }
            for (int i = 0; i < j; i++)
            {
                // Each complete row becomes Layer:Quantity_Connector(Description, in InsInfo
                // order.
                INs += $"{Layer_Input[InsInfo.ElementAt(i)].Text}:{Quantity_Input[InsInfo.ElementAt(i)].Text}_{Connector_Input[InsInfo.ElementAt(i)].Text}({Description_Input[InsInfo.ElementAt(i)].Text}";
                if (j == 0) INs += "No";
                if (i != j - 1 && j != 0) INs += "\\";
            }
            CheckInfosOut();
            for (int i = 0; i < Layer_Output.Count; i++)
                if (Layer_Output[i].Text.Equals("") || Quantity_Output[i].Text.Equals("") || Connector_Output[i].Text.Equals("") || Description_Output[i].Text.Equals(""));
                else { OutsInfo.Add(i); t++; }
            // Output segments come from OutsInfo in row order, created rows first, then fixed rows
            // 0 to 12.
            for (int i = 0; i < t; i++)
            {
                OUTs += $"{Layer_Output[OutsInfo.ElementAt(i)].Text}:{Quantity_Output[OutsInfo.ElementAt(i)].Text}_{Connector_Output[OutsInfo.ElementAt(i)].Text}({Description_Output[OutsInfo.ElementAt(i)].Text}";
                if (t == 0) OUTs += "No";
                if (i != t - 1 && t != 0) OUTs += "\\";
            }

            // The row lists are cleared before any dialog or database call, so the early return on
            // a declined overwrite still leaves them empty for the next click.
            j = 0;
            t = 0;
            InsInfo.Clear();
            OutsInfo.Clear();
            Layer_Input.Clear();//1
            Quantity_Input.Clear();//2
            Connector_Input.Clear();//3
            Description_Input.Clear();//4

            Layer_Output.Clear();
            Quantity_Output.Clear();
            Connector_Output.Clear();
            Description_Output.Clear();
            // The model text is passed as typed, without trimming, so the existence check and the
            // DELETE match exactly that string.
            int Checking = CheckIfDeviceExists(Database_local, Table_local, getModel().ToString());
            if (Checking != 0)
            {
                
                // Added is shown modally as a notice first; then AreYouSure asks for confirmation,
                // and only a true DialogResult goes on.
                Added Sp = new Added($"Device {getModel().ToString()} is already in Base");
                Sp.ShowDialog();
                ElmeDor.AreYouSure Are = new ElmeDor.AreYouSure($"Are you really want to modify {getModel().ToString()} base?");
                Are.ShowDialog();
                if (Are.DialogResult == true)
                {
                    // The file is Database_local.xml inside Address_Of_Bases, opened through the
                    // SQLite provider; for example, folder D:\Bases and database Cams give
                    // D:\Bases\Cams.xml.
                    using (var connection = new SQLiteConnection(@"Data Source=" + Address_Of_Bases + @"\" + Database_local + @".xml;Version=3"))
                    {
                        //Add to SQLite
                        connection.Open();
                        using (var command = connection.CreateCommand())
                        {
                            // A table name cannot be bound as a parameter, so the table goes into
                            // the SQL text while the model value is passed through @Model.
                            command.CommandText = $"DELETE FROM {Table_local} WHERE Model=@Model";
                            command.Parameters.AddWithValue("@Model", getModel().ToString());
                            command.CommandType = CommandType.Text;
                            command.ExecuteNonQuery();
                        }
                        // The DELETE completes and this connection closes before the INSERT below
                        // opens its own; no transaction spans the two statements.
                        connection.Close();
                    }

                }
                else return;
            }
            // Reached either when no row with this model exists or after a confirmed DELETE.
            using (var connection = new SQLiteConnection(@"Data Source=" + Address_Of_Bases + @"\" + Database_local + @".xml;Version=3"))
            {
                //Add to SQLite
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // An empty string means no complete rows. It is stored as "No", the marker
                    // INs_Info_Divide recognizes when the device is edited later.
                    if (INs.Equals("")) INs = "No";
                    if (OUTs.Equals("")) OUTs = "No";
                    // Twelve columns, each bound to a named parameter. Width, Height, Depth and
                    // Power are passed as the typed text, not as numbers.
                    command.CommandText = $"INSERT INTO {Table_local} (Manufacturer,Model,Comment,Manuf,Mod,Sysname,INs,OUTs,Width,Height,Depth,Power) VALUES (@Manufacturer,@Model,@Comment,@Manuf,@Mod,@Sysname,@INs,@OUTs,@Width,@Height,@Depth,@Power)";
                    // The database name doubles as the manufacturer value.
                    command.Parameters.AddWithValue("@Manufacturer", Database_local);
                    command.Parameters.AddWithValue("@Model", getModel().ToString());
                    command.Parameters.AddWithValue("@Comment", getComment());
                    command.Parameters.AddWithValue("@Manuf", getManuf());
                    // Mod receives the same model text as Model.
                    command.Parameters.AddWithValue("@Mod", getModel());
                    command.Parameters.AddWithValue("@Sysname", getSysname());
                    command.Parameters.AddWithValue("@INs", INs);
                    command.Parameters.AddWithValue("@OUTs", OUTs);
                    command.Parameters.AddWithValue("@Width", getWidth());
                    command.Parameters.AddWithValue("@Height", getHeight());
                    command.Parameters.AddWithValue("@Depth", getDepth());
                    command.Parameters.AddWithValue("@Power", getPower());
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                }
                connection.Close();
            }
            // The success notice is reached only after ExecuteNonQuery returns; an exception above
            // skips it.
            Added Ab = new Added(Database_local + " " + getModel().ToString() + " was added to database");
            Ab.ShowDialog();
        }
        /// <summary>
        /// Returns how many rows of Table have Model equal to Device, where 0 means none. The file
        /// it opens comes from the static Address_Of_Bases and Database_local fields.
        /// </summary>
        private int CheckIfDeviceExists(string Database, string Table, string Device)
        {
            int Summary;
            using (var connection = new SQLiteConnection(@"Data Source=" + Address_Of_Bases + @"\" + Database_local + @".xml;Version=3"))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // The same table and exact match as the DELETE and INSERT in
                    // BTN_Add_To_Base_Click, so a row found here is the one the DELETE removes.
                    command.CommandText = $"SELECT count(*) FROM {Table} WHERE Model = @Device";
                    command.Parameters.AddWithValue("@Device", Device);
                    command.CommandType = CommandType.Text;
                    // count(*) comes back boxed as a 64-bit integer; Convert.ToInt32 turns it into
                    // the int the caller compares with 0.
                    Summary = Convert.ToInt32(command.ExecuteScalar());
                    command.ExecuteNonQuery();
                }
                connection.Close();
            }
            return Summary;
        }
        /// <summary>
        /// Returns the box text unchanged. The Add click writes these strings to the database as
        /// they are, although SetButton keeps the Add button disabled while any main field is
        /// empty.
        /// </summary>
        private string getManuf()
        {
            return TextBox_ShortName.Text;
        }
        /// <summary>
        /// The device key. The existence check, the DELETE, the Model and Mod columns, and the
        /// SoftOptions dialog all use this text.
        /// </summary>
        private string getModel()
        {
            return TextBox_ShortModel.Text;
        }
        private string getSysname()
        {
            return TextBox_Sysname.Text;
        }
       
        private string getWidth()
        {
            return TextBox_Width.Text;
        }
        private string getHeight()
        {
            return TextBox_Height.Text;
        }
        private string getDepth()
        {
            return TextBox_Depth.Text;
        }
        private string getPower()
        {
            return TextBox_Power.Text;
        }
        private string getComment()
        {
            return Comment_TextBox.Text;
        }

        /// <summary>
        /// Creates the folder at Path when it is missing. Directory.CreateDirectory also creates
        /// any missing parent folders, and the returned DirectoryInfo is not used further.
        /// </summary>
        private void CheckFolderExist(string Path)
        {
            if (!Directory.Exists(Path))
            {
                DirectoryInfo di = Directory.CreateDirectory(Path);
            }
        }

        private void TextBox_ShortName_TextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            
        }

        /// <summary>
        /// Marking Space handled at key-down stops it before it becomes text, so no space can be
        /// typed into the short name; the PreviewTextInput filter handles the other characters.
        /// </summary>
        private void TextBox_ShortName_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        /// <summary>
        /// Registered as both the paste and the copy handler on TextBox_ShortName. CancelCommand
        /// stops the data transfer, so text can be neither pasted into that box nor copied out of
        /// it.
        /// </summary>
        private void OnCancelCommand(object sender, DataObjectEventArgs e)
        {
            e.CancelCommand();
        }

        /// <summary>
        /// Marking the Paste command handled means the TextBox's own paste never runs.
        /// </summary>
        private void OnCancelPaste(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Both buttons follow one rule: they are enabled only when all eight main fields are
        /// non-empty, and disabled if any one is empty. Row contents play no part, so a device with
        /// no complete row can still be tested or added and is stored with "No". Text is not
        /// trimmed, so a single space counts as filled in a box that accepts spaces.
        /// </summary>
        private void SetButton()
        {
            // For example, clearing only the comment makes this condition true and disables Add.
            if(TextBox_ShortName.Text.Equals("")|| TextBox_ShortModel.Text.Equals("") || TextBox_Sysname.Text.Equals("") || TextBox_Width.Text.Equals("") || TextBox_Depth.Text.Equals("") || TextBox_Height.Text.Equals("") || TextBox_Power.Text.Equals("") || Comment_TextBox.Text.Equals(""))
            {
                BTN_Add_To_Base.IsEnabled = false;
            }
            else
            {
                BTN_Add_To_Base.IsEnabled = true;
            }
            // Same condition as above, so Test and Add are always enabled or disabled together.
            if (TextBox_ShortName.Text.Equals("") || TextBox_ShortModel.Text.Equals("") || TextBox_Sysname.Text.Equals("") || TextBox_Width.Text.Equals("") || TextBox_Depth.Text.Equals("") || TextBox_Height.Text.Equals("") || TextBox_Power.Text.Equals("") || Comment_TextBox.Text.Equals(""))
            {
                BTN_Test_Block.IsEnabled = false;
            }
            else
            {
                BTN_Test_Block.IsEnabled = true;
            }
        }
        /// <summary>
        /// Registers the paste and copy cancel handlers again on every change, then updates the
        /// buttons.
        /// </summary>
        private void TextBox_ShortName_TextChanged(object sender, TextChangedEventArgs e)
        {
            DataObject.AddPastingHandler(TextBox_ShortName, OnCancelCommand);
            DataObject.AddCopyingHandler(TextBox_ShortName, OnCancelCommand);
            SetButton();
        }

        /// <summary>
        /// Each main field's change runs SetButton again, so the buttons follow the current text.
        /// </summary>
        private void TextBox_ShortModel_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetButton();
        }

        private void TextBox_Sysname_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetButton();
        }

        private void TextBox_Width_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetButton();
        }

        private void TextBox_Height_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetButton();
        }

        private void TextBox_Depth_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetButton();
        }

        private void TextBox_Power_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetButton();
        }

        private void Comment_TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetButton();
        }

        /// <summary>
        /// Raised by deleteProfile_SubmitClicked just before the window closes, with this window as
        /// the sender, so a subscriber can refresh its list.
        /// </summary>
        public event EventHandler CreateDeviceRefeshListBox;//обьявляем событие

        private void deleteProfile_SubmitClicked(object sender, EventArgs e)
        {
            // With no subscribers the event is null, and only Close runs.
            if (CreateDeviceRefeshListBox != null) CreateDeviceRefeshListBox(this, new EventArgs());
            Close();
        }

        /// <summary>
        /// Rejects typed text that contains any character outside the IsTextAllowedManuf set;
        /// setting Handled drops the input.
        /// </summary>
        private void TextBox_ShortName_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowedManuf(e.Text);

        /// <summary>
        /// True when the text contains only ASCII letters, digits, '.' and '_'. The negated class
        /// finds any other character, and an empty string passes.
        /// </summary>
        private static bool IsTextAllowedUnderline(string text)
        {
            Regex regex = new Regex(@"[^0-9a-zA-Z._]+");
            return !regex.IsMatch(text);
        }
        /// <summary>
        /// Accepts ASCII letters, digits, '.', '/' and '-'; it is used for the system name and the
        /// row descriptions. Space, '_', ':', '(' and the backslash are all rejected, which keeps
        /// the characters the INs format splits on out of text typed through this filter.
        /// </summary>
        private static bool IsTextAllowed(string text)
        {
            Regex regex = new Regex(@"[^0-9a-zA-Z./-]+");
            return !regex.IsMatch(text);
        }
        /// <summary>
        /// Same accepted set as IsTextAllowed, applied to the connector boxes. '_' and '(', which
        /// delimit the connector inside a segment, are rejected.
        /// </summary>
        private static bool IsTextAllowedConnector(string text)
        {
            Regex regex = new Regex(@"[^0-9a-zA-Z./-]+");
            return !regex.IsMatch(text);
        }
        /// <summary>
        /// In the class, .-: is a range from '.' to ':' that covers '.', '/', the digits and ':'.
        /// Together with the letters and '_', that is the whole accepted set.
        /// </summary>
        private static bool IsTextAllowedManuf(string text)
        {
            Regex regex = new Regex(@"[^0-9a-zA-Z.-:_]+");
            return !regex.IsMatch(text);
        }
        /// <summary>
        /// As in IsTextAllowedManuf, .-\: is a range from '.' to ':'. Besides it and the letters,
        /// the class accepts space and many punctuation marks, among them parentheses, brackets,
        /// braces, quotes, '|', ',' and ';'.
        /// </summary>
        private static bool IsTextAllowedModel(string text)
        {
            Regex regex = new Regex(@"[^0-9a-zA-Z.-\: _/|,""#%№&^*()$@!<>;{}[\]]+");
            return !regex.IsMatch(text);
        }
        /// <summary>
        /// Digits only. It is used for the row quantities, which Inputs later parses with
        /// Convert.ToInt32.
        /// </summary>
        private static bool IsDigitsAllowedNoDots(string text)
        {
            Regex regex = new Regex(@"[^0-9]+");
            return !regex.IsMatch(text);
        }

        /// <summary>
        /// The model box accepts spaces and the punctuation allowed by IsTextAllowedModel, because
        /// its key-down handler does not block Space.
        /// </summary>
        private void TextBox_ShortModel_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsTextAllowedModel(e.Text);

        /// <summary>
        /// The system name uses the same set as the descriptions; its key-down handler also blocks
        /// Space.
        /// </summary>
        private void TextBox_Sysname_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        /// <summary>
        /// Lets all typed text through; the comment is the one main field without a character
        /// filter.
        /// </summary>
        private void Comment_TextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
        }

        /// <summary>
        /// Digits and '.', used for width, height, depth and power. The check sees each typed piece
        /// of text alone, not the resulting box content, so "1.2.3" can be typed one key at a time.
        /// </summary>
        private static bool IsDigitsAllowed(string text)
        {
            Regex regex = new Regex(@"[^0-9.]+");
            return !regex.IsMatch(text);
        }
        /// <summary>
        /// Dimension and power boxes share the digits-and-dot filter; Space is blocked at key-down
        /// as well.
        /// </summary>
        private void TextBox_Width_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsDigitsAllowed(e.Text);

        private void TextBox_Height_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsDigitsAllowed(e.Text);

        private void TextBox_Depth_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsDigitsAllowed(e.Text);

        private void TextBox_Power_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsDigitsAllowed(e.Text);

        /// <summary>
        /// Quantity boxes take digits only; with Space also blocked at key-down, a typed quantity
        /// is a plain digit string.
        /// </summary>
        private void TextBox_Quantity_Input_0_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Input_1_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Input_2_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Input_3_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Input_4_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Input_5_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Input_6_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Input_7_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Input_8_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Input_9_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Input_10_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);
        //Выходы
        private void TextBox_Quantity_Output_0_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        /// <summary>
        /// Output quantities use the same digits-only rule as the input quantities.
        /// </summary>
        private void TextBox_Quantity_Output_1_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Output_2_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Output_3_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Output_4_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Output_5_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Output_6_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Output_7_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Output_8_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Output_9_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);

        private void TextBox_Quantity_Output_10_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
           => e.Handled = !IsDigitsAllowedNoDots(e.Text);
        //Конекторы
        private void TextBox_Conn_Input_0_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowedConnector(e.Text);

        /// <summary>
        /// Each row's description uses the IsTextAllowed set, while its connector uses
        /// IsTextAllowedConnector.
        /// </summary>
        private void TextBox_Descr_Input_0_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        /// <summary>
        /// Connector filters repeat row by row with the same rule.
        /// </summary>
        private void TextBox_Conn_Input_1_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Input_1_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        private void TextBox_Conn_Input_2_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Input_2_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        private void TextBox_Conn_Input_3_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Input_3_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        private void TextBox_Conn_Input_4_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Input_4_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        private void TextBox_Conn_Input_5_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Input_5_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        private void TextBox_Conn_Input_6_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Input_6_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        private void TextBox_Conn_Input_7_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Input_7_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        private void TextBox_Conn_Input_8_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);
        private void TextBox_Descr_Input_8_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        private void TextBox_Conn_Input_9_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Input_9_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        private void TextBox_Conn_Input_10_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Input_10_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);
        //Выходы
        private void TextBox_Conn_Output_0_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        /// <summary>
        /// Output descriptions use the same set as input descriptions, keeping ':', '_', '(' and
        /// the backslash out.
        /// </summary>
        private void TextBox_Descr_Output_0_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        private void TextBox_Conn_Output_1_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Output_1_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        private void TextBox_Conn_Output_2_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Output_2_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        private void TextBox_Conn_Output_3_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Output_3_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);

        private void TextBox_Conn_Output_4_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Output_4_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);
      
        private void TextBox_Conn_Output_5_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Output_5_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);
     
        private void TextBox_Conn_Output_6_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Output_6_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);
    
        private void TextBox_Conn_Output_7_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Output_7_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);
     
        private void TextBox_Conn_Output_8_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Output_8_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);
        
        private void TextBox_Conn_Output_9_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Output_9_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);
       
        private void TextBox_Conn_Output_10_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
          => e.Handled = !IsTextAllowedConnector(e.Text);

        private void TextBox_Descr_Output_10_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
            => e.Handled = !IsTextAllowed(e.Text);
        //SPACE

        private void TextBox_Quantity_Input_0_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Space is stopped at key-down in the quantity boxes. The connector and description
            // key-down handlers leave keys alone, and their PreviewTextInput filters decide
            // instead.
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Input_0_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Input_0_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Input_1_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Input_1_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Input_1_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Input_2_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Input_2_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Input_2_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Input_3_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Input_3_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Input_3_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Input_4_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Input_4_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Input_4_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Input_5_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Input_5_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Input_5_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Input_6_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Input_6_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Input_6_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Input_7_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Input_7_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Input_7_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Input_8_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Input_8_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Input_8_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
        private void TextBox_Quantity_Input_9_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Input_9_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Input_9_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Input_10_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Input_10_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Input_10_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
        //Выходы/////////////////////////////////////////
        private void TextBox_Quantity_Output_0_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Output quantity boxes block Space in the same way as the input ones.
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Output_0_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Output_0_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Output_1_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Output_1_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Output_1_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Output_2_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Output_2_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Output_2_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Output_3_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Output_3_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Output_3_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Output_4_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Output_4_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Output_4_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Output_5_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Output_5_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Output_5_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Output_6_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Output_6_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Output_6_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Output_7_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Output_7_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Output_7_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Output_8_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Output_8_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Output_8_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
        private void TextBox_Quantity_Output_9_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Output_9_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Output_9_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Quantity_Output_10_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
        private void TextBox_Conn_Output_10_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Descr_Output_10_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Space is not blocked here, and IsTextAllowedModel accepts it, so the model may contain
        /// spaces.
        /// </summary>
        private void TextBox_ShortModel_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Blocks Space for the system name, as for the short name and the dimension boxes.
        /// </summary>
        private void TextBox_Sysname_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }

        private void TextBox_Width_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }

        private void TextBox_Height_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }

        private void TextBox_Depth_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }

        private void TextBox_Power_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }

        /// <summary>
        /// No key is blocked, so together with the empty text filter the comment accepts any typed
        /// text.
        /// </summary>
        private void Comment_TextBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void TextBox_Conn_Input_0_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        /// <summary>
        /// Opens the SoftOptions dialog modally for the current model, using the same database
        /// folder, file and table. The model passed is the box text, whether or not that device has
        /// been added yet.
        /// </summary>
        private void AddSoft_BTN_Click(object sender, RoutedEventArgs e)
        {
            ElmeDor.SoftOptions Options = new ElmeDor.SoftOptions(Database_local, Table_local, getModel(), Address_Of_Bases);
            Options.ShowDialog();
        }

        private void TextBox_Descr_Input_0_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void TextBox_Conn_Output_0_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
    }
}
