/*
 * Keeps a folder of SQLite database files, named *.xml, each one a base of device tables, and
 * shows them as three linked lists: bases, the tables of the selected base and the models of the
 * selected table. Static fields carry the current selection (Database, Table, Device) between
 * handlers, and each selection handler refills the list below its own. Tables made here get three
 * triggers that mirror their rows into the base's Full_Table, and the delete and drop paths rely
 * on those triggers firing before they are removed. Sync pushes each base to a shared library
 * folder, rebuilding its User_ tables there from the local file. The base folder is read from
 * config.ini beside the program and asked for with a folder dialog when that file is missing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using AreYouSure = ElmeDor.AreYouSure;

namespace ZenvaVan
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Name of the selected base, without folder or .xml extension. Connection strings are
        /// built as Address_Of_Bases\Database.xml, and the device queries also pass this name as
        /// the Manufacturer value, so a device row is found only when its Manufacturer equals the
        /// base name.
        /// </summary>
        private static string Database;
        /// <summary>
        /// Name of the selected table, taken from column 0 of the selected row in the tables list;
        /// it reaches SQL only through QuoteIdentifier, because identifiers cannot be bound as
        /// parameters.
        /// </summary>
        private static string Table;
        /// <summary>
        /// Model of the selected device, matched against the Model column of Table.
        /// </summary>
        private static string Device;
        /// <summary>
        /// Last row read from the tables or devices list; column 0 holds the table name or the
        /// model, depending on which list it came from.
        /// </summary>
        private static DataRowView DT;
        private static string Description_Of_Device;
        /// <summary>
        /// ShortName through Fullname are filled by Get_All_Info_About_Device from one '?'-joined
        /// row, in the order of that query's SELECT list; the device selection handler passes
        /// several of them on to CanvasDraw.
        /// </summary>
        private static string ShortName;
        private static string ShortModel;
        private static string Sysname;
        private static string INs;
        private static string OUTs;
        private static string Power;
        private static string Options;
        private static string Hard_Options;
        private static string Block_Form;
        private static string Fullname;
        /// <summary>
        /// Folder that holds the base files; set in the constructor from config.ini, from the
        /// folder dialog, or from the default folder when neither gives a path.
        /// </summary>
        private static string Address_Of_Bases;
        /// <summary>
        /// Order matters: the folder is settled and stray '._' files are removed before
        /// InitializeComponent, and then the three lists are filled top-down, each from the
        /// selection made in the list above it. An empty list stops the chain, so the lists below
        /// it stay empty.
        /// </summary>
        public MainWindow()
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // check folder on exist
            try
            {
                // Makes sure the default folder exists, because it is the fallback whenever
                // config.ini is empty or the dialog gives no path; any exception here is swallowed
                // and startup carries on.
                bool exists = System.IO.Directory.Exists(@"C:\BELDAVIO\UserBases");
                if (!exists)
                {
                    System.IO.Directory.CreateDirectory(@"C:\BELDAVIO\UserBases");
                }
            }
            catch (Exception)
            {
                
            }
            
            //получаем информацию о папке в config
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "config.ini"))
            {
                // The whole file content is taken as the folder path. This class writes the path
                // with AppendAllText and no newline, so a file it wrote reads back unchanged.
                Address_Of_Bases = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "config.ini");
                // An empty config.ini falls back to the default folder but stays empty on disk, so
                // the same fallback applies on every start.
                if (Address_Of_Bases.Equals(""))
                {Address_Of_Bases = "C:\\BELDAVIO\\UserBases";}
            }
            else
            {
                // Runs only when config.ini is missing: asks for the folder once and saves the
                // answer for later starts.
                System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
                System.Windows.Forms.DialogResult result = folderBrowserDialog.ShowDialog();
                string AddressDialog = folderBrowserDialog.SelectedPath;
                
                // With no path chosen, the default folder is used and is also the path that gets
                // saved.
                if (AddressDialog.Equals(""))
                {AddressDialog = @"C:\BELDAVIO\UserBases";}
                string path = AppDomain.CurrentDomain.BaseDirectory;
                // Deleting and then creating config.ini leaves a file that holds only the chosen
                // path, in the form the branch above reads back.
                if (File.Exists((path + "config.ini")))
                {File.Delete((path + "config.ini"));}
                FileStream Temp = File.Create(path + "config.ini");
                Temp.Close();
                File.AppendAllText(path+"config.ini",AddressDialog);
                Address_Of_Bases = AddressDialog;
            }
            /*----------------------------------------------- Check whether the folder and its contents exist -----------------------------------------------*/
            CheckFolderExist(Address_Of_Bases);
            // Removes files named '._*.xml' before the folder is listed, because the '*.xml' scan
            // below would otherwise show them as bases.
            CheckFolderForFalseStart(Address_Of_Bases);
            InitializeComponent();
            // The add buttons for tables and devices start disabled; the base and table selection
            // handlers enable them once their list has entries.
            Button_Tables_Add.IsEnabled = false;
            Button_Devices_Add.IsEnabled = false;
            ResizeMode = ResizeMode.CanMinimize;
            //Запись в списоки имён существующих баз данных находищихся в папке
            string[] files = Directory.GetFiles(Address_Of_Bases, "*.xml");
            // Every '*.xml' file in the folder is taken as a SQLite base. This list holds plain
            // strings, so SelectedValue.ToString() gives the base name directly, unlike the tables
            // and devices lists, which hold DataRowView items.
            foreach (string filename in files)
                Listbox_Base.Items.Add(Path.GetFileNameWithoutExtension(filename));
            // Picks the first base when none is selected and loads its tables; with no base files
            // the tables and devices lists stay empty.
            if (Listbox_Base.Items.Count != 0)
            {
                if (Listbox_Base.SelectedIndex == -1)
                {
                    Listbox_Base.SelectedIndex = 0;
                }
                Database = Listbox_Base.SelectedValue.ToString();
                FillDataComboBases(Database, Listbox_Tables);
            }
            if (Listbox_Tables.Items.Count != 0)
            {
                if (Listbox_Tables.SelectedIndex == -1) Listbox_Tables.SelectedIndex = 0;
                // Items of the tables list are DataRowView rows bound in FillDataComboBases, with
                // the table name in column 0.
                DT = ((DataRowView)Listbox_Tables.SelectedValue);
                Table = DT[0].ToString();
                FillDataComboTables(Database, Table, Listbox_Devices);
            }
            if (Listbox_Devices.Items.Count != 0)
            {
                if (Listbox_Devices.SelectedIndex == -1) Listbox_Devices.SelectedIndex = 0;
                // Items of the devices list are DataRowView rows whose column 0 is the model.
                DT = ((DataRowView)Listbox_Devices.SelectedValue);
                Device = DT[0].ToString();
                // The description shown is the Comment column of the row whose Manufacturer is the
                // base name and whose Model is the selected device.
                Description_Of_Device = GetDescriptionOfDevice(Database, Table, Device);
                Textbox_Description.Text = Description_Of_Device;
            }

        }
        /// <summary>
        /// Lists the tables of one base that are meant for the user: every table in sqlite_master
        /// except Full_Table, Options and Options_Hard, which every base gets, and sqlite_sequence,
        /// which SQLite adds for AUTOINCREMENT keys. Rows come back sorted by name and are bound as
        /// a DataView, so each list item is a DataRowView with the name in column 0. The Database
        /// parameter hides the static field of the same name inside this method.
        /// </summary>
        private void FillDataComboBases(string Database, ListBox LB)
        {
            // Base files end in .xml but are SQLite 3 databases; every connection in this class is
            // built on this same pattern.
            string connectionString = "Data Source=" + Address_Of_Bases + "\\" + Database + ".xml;Version=3";
            
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                // 'IS NOT' is SQLite's null-safe inequality; since table names are never NULL it
                // acts like '!=' here.
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT name  FROM sqlite_master WHERE type='table' AND name IS NOT 'sqlite_sequence' AND name IS NOT 'Options' AND name IS NOT 'Options_Hard' AND name IS NOT 'Full_Table' ORDER BY name", conn))
                {
                    DataTable dataTable = new DataTable();
                    DataSet myData = new DataSet();
                    adapter.Fill(myData);
                    LB.DisplayMemberPath = "name";
                    // After a new ItemsSource the list may have no selection, which is why callers
                    // follow a fill with a SelectedIndex == -1 check.
                    LB.ItemsSource = myData.Tables[0].DefaultView;
                }
                conn.Close();
            }
        }
        /// <summary>
        /// Runs when the chosen base changes: records it in Database, reloads that base's tables
        /// and selects the first one. A SelectedIndex of -1, as after the selected base was
        /// removed, is turned into the first base so that Database names a base that is still
        /// listed.
        /// </summary>
        private void Listbox_Base_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //пересоздание списка Таблиц основываясь на вновь выбранном файле
            if (Listbox_Base.Items.Count != 0)
            {
                
                if (Listbox_Base.SelectedIndex == -1) Listbox_Base.SelectedIndex = 0;
                Database = Listbox_Base.SelectedValue.ToString();

                FillDataComboBases(Database, Listbox_Tables);
                // Only the tables list is refilled and given a selection here; this method does
                // not reload the devices list itself.
                if (Listbox_Tables.SelectedIndex == -1) Listbox_Tables.SelectedIndex = 0;
            }
            //активация кнопки добавить в таблицу
            if (Listbox_Base.Items.Count == -1 || Listbox_Base.Items.Count == 0)
            {
                Button_Tables_Add.IsEnabled = false;
            }
            else
            {
                Button_Tables_Add.IsEnabled = true;
            }
        }

        /// <summary>
        /// Loads the models of one table, sorted, under the alias FullDevice, which is the column
        /// the list displays; each item is a DataRowView whose column 0 is the model. The table
        /// name is quoted with QuoteIdentifier, since identifiers cannot be passed as SQL
        /// parameters.
        /// </summary>
        private void FillDataComboTables(string Database, string Table, ListBox LB)
        {
            string connectionString = "Data Source=" + Address_Of_Bases + "\\" + Database + ".xml;Version=3";
                
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter("select Model as FullDevice from " + QuoteIdentifier(Table) + " ORDER BY Model", conn))
                {
                    DataSet myData = new DataSet();
                    adapter.Fill(myData);
                    LB.DisplayMemberPath = "FullDevice";
                    LB.ItemsSource = myData.Tables[0].DefaultView;
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Overload used when no table is left: replaces the list's source so models of an earlier
        /// table are no longer shown.
        /// </summary>
        private void FillDataComboTables(ListBox LB)
        {
            LB.ItemsSource = "";
        }



            /// <summary>
            /// Runs when the chosen table changes: records Table from column 0 of the selected row
            /// and reloads its models. With no tables left, for example after the last one was
            /// dropped, it clears the devices list, the children of Block_Canvas and the
            /// description text instead.
            /// </summary>
            private void Listbox_Tables_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //пересоздание списка Устройств основываясь на вновь выбранном файле
            if (Listbox_Tables.Items.Count != 0)
            {
                if (Listbox_Tables.SelectedIndex == -1) Listbox_Tables.SelectedIndex = 0;
                DT = ((DataRowView)Listbox_Tables.SelectedValue);

                Table = DT[0].ToString();

                FillDataComboTables(Database, Table, Listbox_Devices);
            }
            else
            {
                FillDataComboTables(Listbox_Devices);
                Block_Canvas.Children.Clear();
                Textbox_Description.Text = "";
            }
            // The add-device button follows the same rule as the add-table button and is enabled
            // only while the tables list has entries.
            if (Listbox_Tables.Items.Count == -1 || Listbox_Tables.Items.Count == 0)
            {
                Button_Devices_Add.IsEnabled = false;
            }
            else
            {
                Button_Devices_Add.IsEnabled = true;
            }
        }
        /// <summary>
        /// Reads the Comment of one device, finding the row by Manufacturer equal to the base name
        /// and Model equal to the device, both bound as parameters. ExecuteScalar takes the first
        /// column of one matching row, so when several rows match only one comment is returned. A
        /// NULL Comment comes back as DBNull, whose ToString gives an empty string.
        /// </summary>
        private string GetDescriptionOfDevice(string Database, string Table, string Device)
        {
            string Description = " ";
            string connectionString = "Data Source=" + Address_Of_Bases + "\\" + Database + ".xml;Version=3";
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {
                    command.CommandText = "select Comment  from " + QuoteIdentifier(Table) + " WHERE Manufacturer =  @Manufacturer AND Model = @Model";
                    command.Parameters.AddWithValue("@Manufacturer", Database);
                    command.Parameters.AddWithValue("@Model", Device);
                    command.CommandType = CommandType.Text;
                    Description = command.ExecuteScalar().ToString();
                }
                conn.Close();
            }
            
            return Description;
        }

        /// <summary>
        /// Runs when the chosen device changes: shows its comment, reads all of its fields into the
        /// static fields, then hands INs, OUTs, the names and Power to CanvasDraw together with
        /// Block_Canvas. INs and OUTs are cleared before the read.
        /// </summary>
        private void Listbox_Devices_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Listbox_Devices.Items.Count != 0)
            {
                if (Listbox_Devices.SelectedIndex == -1) Listbox_Devices.SelectedIndex = 0;
                DT = ((DataRowView)Listbox_Devices.SelectedValue);
                Device = DT[0].ToString();
                Description_Of_Device = GetDescriptionOfDevice(Database, Table, Device);
                Textbox_Description.Text = Description_Of_Device;
                INs = "";
                OUTs = "";
                Get_All_Info_About_Device(Database, Table, Device);
                // The CanvasDraw instance is not kept, so whatever this call does to Block_Canvas
                // is done by its constructor.
                CanvasDraw Canvas = new CanvasDraw(INs, OUTs, Block_Canvas, Sysname, ShortName, ShortModel, Power);

            }
        }
        /// <summary>
        /// Reads nine columns of one device in a single scalar query by joining them with '?' and
        /// splitting the result; index 0 is Manuf, 1 Mod, 2 Sysname, 3 INs, 4 OUTs, 5 Power, 6
        /// Options, 7 Type and 8 Options_Hard. The positions line up only while no field contains
        /// '?'. Results go to static fields rather than a return value, so callers read ShortName,
        /// INs and the others after the call.
        /// </summary>
        private void Get_All_Info_About_Device(string Database, string Table, string Device)
        {
            string connectionString = "Data Source=" + Address_Of_Bases + "\\" + Database + ".xml;Version=3";
            
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {
                    // In SQLite, '||' with a NULL operand gives NULL for the whole string, so all
                    // nine columns need values; numbers are turned into text, so a Power of 12.5
                    // arrives as '12.5'.
                    command.CommandText = "SELECT Manuf || '?' || Mod || '?' || Sysname || '?' || INs || '?' || OUTs || '?' || Power || '?' || Options || '?' || Type || '?' || Options_Hard FROM " + QuoteIdentifier(Table) + " WHERE Manufacturer =  @Manufacturer AND Model = @Model";
                    command.Parameters.AddWithValue("@Manufacturer", Database);
                    command.Parameters.AddWithValue("@Model", Device);
                    command.CommandType = CommandType.Text;
                    var TempString = command.ExecuteScalar().ToString();
                    command.ExecuteNonQuery();
                    // Example: the joined text 'Brand?X1?SYS?2?4?12.5?No?Square?No' splits into
                    // nine parts, giving ShortName 'Brand', ShortModel 'X1', INs '2', OUTs '4' and
                    // Block_Form 'Square'.
                    string[] Informations = TempString.Split('?');
                    ShortName = Informations[0];
                    ShortModel = Informations[1];
                    Sysname = Informations[2];
                    INs = Informations[3];
                    OUTs = Informations[4];
                    Power = Informations[5];
                    Options = Informations[6];
                    Block_Form = Informations[7];
                    Hard_Options = Informations[8];
                    // Fullname runs the base name, the model and '_1' together: base 'Lab' and
                    // model 'X1' give 'LabX1_1'.
                    Fullname = Database + Device + "_1";
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Counts the list entries equal to the name, ignoring case with the invariant culture;
        /// callers treat any count above zero as taken. Case is ignored because base names become
        /// file names, and Windows file names do not differ by case, so 'Lab' and 'LAB' would be
        /// one file.
        /// </summary>
        private int CheckIfBaseExists(string Database, ListBox LB)
        {
            int counter = 0;
            for (int i = 0; i < LB.Items.Count; i++)
            {
                if (Database.Equals(LB.Items[i].ToString(),StringComparison.InvariantCultureIgnoreCase))
                {
                    counter++;
                }
            }
            return counter;
        }

        /// <summary>
        /// Creates a new base file after the name dialog, unless a base of that name, in any case,
        /// is already listed. A new base gets Full_Table, Options and Options_Hard but no table of
        /// its own. Its name is appended to the base list without being selected, so Database still
        /// names the base that was selected before.
        /// </summary>
        private void Button_Bases_Add_Click(object sender, RoutedEventArgs e)
        {
            //окно ввода имени новой базы данных
            Window_Base_Name Base_Name_Creator = new Window_Base_Name();
            Base_Name_Creator.ShowDialog();

            if (Base_Name_Creator.DialogResult != true)
            {
                return;
            }
            else
            {
            string BaseName = Base_Name_Creator.getBaseName();
            //увеличение счётчика наличия элемента в листбоксе если элемент существует
            int CounterStack = CheckIfBaseExists(BaseName, Listbox_Base);
            if (CounterStack > 0)
            {
                // A duplicate name only shows a message: nothing is created and the lists stay as
                // they were.
                Added added = new Added("Base " + BaseName + " is already in list of bases");
                added.ShowDialog();
                // не создавать базу, оставаться в текущем положении
            }
            else
            {
                CounterStack = 0;
                //создать файл базы данных
                
                string NewBaseName = Address_Of_Bases + "\\" + BaseName + ".xml";
                // CreateFile makes the empty database file that the connection below opens; the
                // tables are then added over that connection.
                SQLiteConnection.CreateFile(NewBaseName);
                string connectionString = "Data Source=" + Address_Of_Bases + "\\" + BaseName + ".xml;Version=3";
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    // Full_Table has no ID column and collects the rows copied in by the triggers
                    // of each table added with Button_Tables_Add_Click. Options and Options_Hard
                    // have AUTOINCREMENT keys, which makes SQLite add sqlite_sequence, one of the
                    // names FillDataComboBases hides. Under SQLite's affinity rules a declared
                    // type of STRING gets NUMERIC affinity, so text that reads as a number may be
                    // stored as a number.
                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        // создать таблицу с полями и значениями по умолчанию
                        command.CommandText = "create table IF NOT EXISTS [Full_Table] ([Manufacturer] STRING, [Model] STRING, [Comment] STRING, [Manuf] STRING, [Mod] STRING, [Sysname] STRING, [INs] STRING, [OUTs] STRING, [Width] DOUBLE, [Height] DOUBLE, [Depth] DOUBLE, [Power] DOUBLE, [Options] STRING DEFAULT No,[Options_Hard] STRING DEFAULT No, [Type] STRING DEFAULT Square, [User] STRING Default Yes)";
                        command.CommandType = CommandType.Text;
                        command.ExecuteNonQuery();

                        // создать таблицу  OPTIONS с полями и значениями по умолчанию
                        command.CommandText = "create table IF NOT EXISTS [Options] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT, [Manufacturer] STRING, [Model] STRING, [OptName] STRING, [Comment] STRING, [Counter_Options] STRING)";
                        command.CommandType = CommandType.Text;
                        command.ExecuteNonQuery();

                        // создать таблицу  OPTIONS_HARD с полями и значениями по умолчанию
                        command.CommandText = "create table IF NOT EXISTS [Options_Hard] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT, [Manufacturer] STRING, [Model] STRING, [Manuf] STRING DEFAULT No, [Mod] STRING DEFAULT No, [OptName] STRING, [INs] STRING, [OUTs] STRING, [Comment] STRING, [Width] DOUBLE DEFAULT 0,[Height] DOUBLE DEFAULT 0,[Depth] DOUBLE DEFAULT 0,[Power] DOUBLE DEFAULT 0,[Counter_Options] STRING Default No)";
                        command.CommandType = CommandType.Text;
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }

                //добавить название базы в список баз
                Listbox_Base.Items.Add(BaseName);
            }
            }
        }

        /// <summary>
        /// Deletes the file of the selected base after confirmation and takes its name out of the
        /// list. When the last base is gone, the tables and devices lists lose their sources, since
        /// no base is left to fill them.
        /// </summary>
        private void Button_Bases_Remove_Click(object sender, RoutedEventArgs e)
        {
            // With no base selected there is nothing to remove.
            if (Listbox_Base.SelectedItem == null) return;
            string DeleteBaseName = Listbox_Base.SelectedItem.ToString();

            AreYouSure delete = new AreYouSure("Are you really want to delete " + DeleteBaseName + " base?");
            delete.ShowDialog();
            if (delete.DialogResult != true)
            {
                return;
            }
            else
            {
            // The file is deleted before the name leaves the list, so if File.Delete throws, the
            // list still shows the base.
            File.Delete(Address_Of_Bases + "\\" + DeleteBaseName + ".xml");
            Listbox_Base.Items.Remove(DeleteBaseName);
            if (Listbox_Base.Items.Count == 0)
            {
                Listbox_Tables.ItemsSource = null;
                Listbox_Devices.ItemsSource = null;
            }
            Listbox_Base.Items.Refresh();
            Listbox_Tables.Items.Refresh();
            DeleteBaseName = "";
            }
        }
        /// <summary>
        /// Returns how many tables in the given base have the name Table, ignoring case through
        /// COLLATE NOCASE, so 0 means free and 1 means taken. NOCASE folds only ASCII letters.
        /// Unlike FillDataComboBases it counts the shared tables too, but the names it is given
        /// carry the 'User_' prefix.
        /// </summary>
        private int CheckIfTableExists(string Database, string Table)
        {
            int NumberRows;
            string connectionString = "Data Source=" + Address_Of_Bases + "\\" + Database + ".xml;Version=3";
            
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {
                    command.CommandText = "SELECT count(*) FROM sqlite_master WHERE type='table' AND name = @Table COLLATE NOCASE";
                    command.Parameters.AddWithValue("@Table", Table);
                    command.CommandType = CommandType.Text;
                    // count(*) comes back as a 64-bit integer, hence the conversion.
                    NumberRows = Convert.ToInt32(command.ExecuteScalar());
                    command.ExecuteNonQuery();
                }
                conn.Close();
            }

            return NumberRows;

        }
        /// <summary>
        /// Adds a table to the selected base. The name from the dialog gets the prefix 'User_',
        /// which SyncDatabases uses to tell these tables apart, and a name already present in any
        /// case is refused. The new table then gets three triggers that keep Full_Table in step on
        /// insert, delete and update; they are named after the table so DropTable and
        /// DropTableFromDest can find them by name. The table list is reloaded at the end.
        /// </summary>
        private void Button_Tables_Add_Click(object sender, RoutedEventArgs e)
        {
            // Needs a selected base; the button is enabled only while the base list has entries.
            string BaseName = Listbox_Base.SelectedItem.ToString();
            //окно ввода имени новой таблицы
            Window_Table_Name Table_Name_Creator = new Window_Table_Name();
            Table_Name_Creator.ShowDialog();
            if (Table_Name_Creator.DialogResult != true)
            {
                return;
            }
            else
            {
            // Example: entering 'Cams' in the dialog gives the table name 'User_Cams'.
            string TableName = "User_" + Table_Name_Creator.getTableName();
            int CounterStack;
            //увеличение счётчика наличия элемента в листбоксе если элемент существует
            CounterStack = 0;
            // CheckIfTableExists, CreateTable and CreateTrigger all open the base named by the
            // Database field, so that field must match the selected base when this runs.
            CounterStack = CheckIfTableExists(Database, TableName);
            if (CounterStack > 0)
            {
                Added added = new Added("Table " + TableName + " is already in list of tables");
                added.ShowDialog();
                // не создавать таблицу, оставаться в текущем положении
            }
            else
            {
                // The column list is Full_Table's plus an ID key, so the insert trigger can copy
                // every other column across. CreateTableFromAnotherDatabase holds the same list
                // and must stay in step with it, because sync copies rows with select *.
                CounterStack = 0;
                //создание новой таблицы в базе
                CreateTable(BaseName, TableName, "([ID] INTEGER PRIMARY KEY AUTOINCREMENT,[Manufacturer] STRING, [Model] STRING, [Comment] STRING, [Manuf] STRING, [Mod] STRING, [Sysname] STRING, [INs] STRING, [OUTs] STRING, [Width] DOUBLE, [Height] DOUBLE, [Depth] DOUBLE, [Power] DOUBLE, [Options] STRING DEFAULT No,[Options_Hard] STRING DEFAULT No, [Type] STRING DEFAULT Square, [User] STRING DEFAULT Yes)");
                
                // Deleting a row from the user table removes every Full_Table row with the same
                // Model and Manufacturer whose User is 'Yes'. Full_Table does not record the table,
                // so two user tables of one base sharing a model name lose each other's copy.
                string DeleteTableDeleteUserDevices = "CREATE TRIGGER " + QuoteIdentifier("Delete_From_Full_Because_" + TableName) + " AFTER DELETE ON " + QuoteIdentifier(TableName) + " BEGIN     DELETE FROM Full_Table WHERE OLD.Model = Model AND OLD.Manufacturer = Manufacturer AND User = 'Yes';END;";
                CreateTrigger(BaseName, DeleteTableDeleteUserDevices);
                
                // After each insert into the new table, the row is copied into Full_Table column
                // by column, ID excepted, so Full_Table collects the devices of every table made
                // this way in the base.
                string InsertToFull_FromUserTable = "CREATE TRIGGER " + QuoteIdentifier("Insert_to_Full_from_" + TableName) + @"
            AFTER INSERT
            ON " + QuoteIdentifier(TableName) + @"
            BEGIN
                            INSERT INTO Full_Table (
                               Manufacturer,
                               Model,
                               Comment,
                               Manuf,
                               Mod,
                               Sysname,
                               INs,
                               OUTs,
                               Width,
                               Height,
                               Depth,
                               Power,
                               Options,
                               Options_Hard,
                               Type,
                               User
                           )
                           VALUES (
                               NEW.Manufacturer,
                               NEW.Model,
                               NEW.Comment,
                               NEW.Manuf,
                               NEW.Mod,
                               NEW.Sysname,
                               NEW.INs,
                               NEW.OUTs,
                               NEW.Width,
                               NEW.Height,
                               NEW.Depth,
                               NEW.Power,
                               NEW.Options,
                               NEW.Options_Hard,
                               NEW.Type,
                               NEW.User
                           );
            END;";
                CreateTrigger(BaseName, InsertToFull_FromUserTable);
                
                // The update trigger matches Full_Table by the old Model, Manufacturer and User,
                // so rows of other manufacturers and non-user rows with that model are left alone.
                string UpdateFullBecauseUserTableWasUpdate = "CREATE TRIGGER " + QuoteIdentifier("Update_Full_Because_" + TableName) + @"
            AFTER UPDATE
            ON " + QuoteIdentifier(TableName) + @"
        BEGIN
            UPDATE Full_Table
            SET Manufacturer = NEW.Manufacturer,
            Model = NEW.Model,
            Comment = NEW.Comment,
            Manuf = NEW.Manuf,
            Mod = NEW.Mod,
            Sysname = NEW.Sysname,
            INs = NEW.INs,
            OUTs = NEW.OUTs,
            Width = NEW.Width,
            Height = NEW.Height,
            Depth = NEW.Depth,
            Power = NEW.Power,
            Options = NEW.Options,
            Options_Hard = NEW.Options_Hard,
            Type = NEW.Type,
            User = NEW.User
             WHERE OLD.Model = Model AND OLD.Manufacturer = Manufacturer AND OLD.User = User;
        END;";
                CreateTrigger(BaseName, UpdateFullBecauseUserTableWasUpdate);
                // Reloads the table list so the new table shows up; all three of its triggers
                // exist before any row can be inserted.
                FillDataComboBases(BaseName, Listbox_Tables);
            }
            }
        }

        

        /// <summary>
        /// Runs 'create table IF NOT EXISTS' with the quoted name followed by Command, which must
        /// be the parenthesised column list. The connection opens the base named by the Database
        /// field, and an existing table of that name is left as it is.
        /// </summary>
        private void CreateTable(string BaseName, string TableName, string Command)
        {
            
            string connectionString = "Data Source=" + Address_Of_Bases + "\\" + Database + ".xml;Version=3";

            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {
                    command.CommandText = "create table IF NOT EXISTS " + QuoteIdentifier(TableName) + Command;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                }
                conn.Close();
            }
        }
        /// <summary>
        /// Makes any name usable as an SQL identifier by wrapping it in double quotes and doubling
        /// each double quote inside, so My"Tab becomes "My""Tab". Every table and trigger name this
        /// class puts into SQL goes through here.
        /// </summary>
        private static string QuoteIdentifier(string Name)
        {
            return "\"" + Name.Replace("\"", "\"\"") + "\"";
        }
        /// <summary>
        /// Executes one complete statement, here a CREATE TRIGGER, against the base named by the
        /// Database field. CREATE TRIGGER without IF NOT EXISTS fails when the name is already
        /// taken, so it is meant for the triggers of a newly created table.
        /// </summary>
        private void CreateTrigger( string BaseName, string Command)
        {
            string connectionString = "Data Source=" + Address_Of_Bases + "\\" + Database + ".xml;Version=3";
            
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {
                    command.CommandText = Command;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Drops the selected table after confirmation and reloads the table list. Both a base and
        /// a table must be selected; otherwise it returns without asking.
        /// </summary>
        private void Button_Tables_Remove_Click(object sender, RoutedEventArgs e)
        {
            if (Listbox_Base.SelectedItem == null || Listbox_Tables.SelectedValue == null) return;
            string BaseName = Listbox_Base.SelectedItem.ToString();
            //providing names for names and table
            DT = ((DataRowView)Listbox_Tables.SelectedValue);
            string TableName = DT[0].ToString();
            //окно подтверждения удаления
            AreYouSure delete = new AreYouSure("Are you really want to delete " + TableName + " table?");
            delete.ShowDialog();
            if (delete.DialogResult != true)
            {
                return;
            }
            else
            {
                // DropTable opens the base named by the Database field, which is expected to be
                // the same base as BaseName.
                DropTable(BaseName, TableName);
                FillDataComboBases(BaseName, Listbox_Tables);
            }
        }
        /// <summary>
        /// Removes a table and everything tied to it, in an order that matters. Rows are deleted
        /// first so the delete trigger still fires and clears their copies from Full_Table; then
        /// the three triggers are dropped, then the table. SQLite's DROP TABLE removes rows without
        /// firing triggers, so dropping first would leave the copies behind. Each DROP TRIGGER
        /// lacks IF EXISTS, so a table without all three triggers stops the sequence with an error
        /// after its rows are gone.
        /// </summary>
        private void DropTable(string BaseName, string TableName)
        {
            string connectionString = "Data Source=" + Address_Of_Bases + "\\" + Database + ".xml;Version=3";
            
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {
                    string DeleteTable = "DELETE FROM " + QuoteIdentifier(TableName);
                    string DeleteFullBecauseDeleteUserTable = "DROP TRIGGER " + QuoteIdentifier("Delete_From_Full_Because_" + TableName);
                    string InsertToFullFromUser = "DROP TRIGGER " + QuoteIdentifier("Insert_to_Full_from_" + TableName);
                    string UpdateFullBecauseUserTableWasUpdate = "DROP TRIGGER " + QuoteIdentifier("Update_Full_Because_" + TableName);
                    string DropTable = "DROP TABLE " + QuoteIdentifier(TableName);
                    command.CommandText = DeleteTable;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    command.CommandText = DeleteFullBecauseDeleteUserTable;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    command.CommandText = InsertToFullFromUser;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    command.CommandText = UpdateFullBecauseUserTableWasUpdate;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    command.CommandText = DropTable;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Opens CreateDevice as a modal dialog for the selected base and table, with the base
        /// folder, then reloads the table's models whether or not anything was added. Table is also
        /// refreshed from the current selection.
        /// </summary>
        private void Button_Devices_Add_Click(object sender, RoutedEventArgs e)
        {
            string BaseName = getBaseName();
            DataRowView TableRow = getTableRow();
            Table = TableRow[0].ToString();
            CreateDevice DeviceCreator = new CreateDevice(BaseName, Table, Address_Of_Bases);
            DeviceCreator.ShowDialog();
            FillDataComboTables(BaseName, Table, Listbox_Devices);

        }
        /*----------------------------------- Gets the value of the parameters -----------------------------------*/
        public string getBaseName()
        {
            // The base list holds strings, so SelectedValue is the name itself; callers need a
            // selected base, as SelectedValue is null otherwise.
            return Listbox_Base.SelectedValue.ToString();
        }
        public DataRowView getTableRow()
        {
            // Selected row of the tables list, with the table name in column 0; null when nothing
            // is selected.
            return (DataRowView)Listbox_Tables.SelectedValue;
        }
        public DataRowView getDeviceRow()
        {
            // Selected row of the devices list; column 0 is the model whether the list was filled
            // by FillDataComboTables or by the search box.
            return (DataRowView)Listbox_Devices.SelectedValue;
        }
        /*----------------------------------- Check whether the folder and its contents exist -----------------------------------*/
        private void CheckFolderExist(string Path)
        {
            // Creates the folder, parent folders included, when it is missing, so the GetFiles
            // calls that follow have a folder to list.
            if (!Directory.Exists(Path))
            {

                DirectoryInfo di = Directory.CreateDirectory(Path);
            }
        }
        private void CheckFolderForFalseStart(string Path)
        {
            // Only names that start with '._' and end in .xml match, so ordinary base files are
            // kept.
            string searchPattern = "._*.xml";
            string[] files = Directory.GetFiles(Path, searchPattern);
            foreach (string filename in files)
                File.Delete(filename);
        }

        /// <summary>
        /// Pushes the selected base to the shared library folder: a plain file copy the first time,
        /// SyncDatabases once a copy is there. The success message follows either path; an
        /// exception from the copy or the sync ends the handler before the message.
        /// </summary>
        private void Button_Base_Import_Click(object sender, RoutedEventArgs e)
        {
            string BaseName = "";
            if (Listbox_Base.SelectedValue == null) return;
            BaseName = Listbox_Base.SelectedValue.ToString();
            if (!System.IO.File.Exists("C:\\Users\\Public\\SharedLibrary\\" + BaseName + ".xml"))
            {
                // File.Copy does not overwrite here; the Exists check above keeps it from meeting
                // an existing file.
                System.IO.File.Copy(Address_Of_Bases + "\\" + BaseName + ".xml", "C:\\Users\\Public\\SharedLibrary\\" + BaseName + ".xml");
                Added Synchronised = new Added("Synchronization of " + BaseName + " was successful");
                Synchronised.ShowDialog();
            }
            else
            {
                SyncDatabases(Address_Of_Bases + "\\" + BaseName + ".xml", "C:\\Users\\Public\\SharedLibrary\\" + BaseName + ".xml", BaseName);
                Added Synchronised = new Added("Synchronization of " + BaseName + " was successful");
                Synchronised.ShowDialog();
            }
            
        }

        /// <summary>
        /// Brings the shared copy of a base in line with the local file for User_ tables. Both
        /// table lists are read and stripped of the shared tables and sqlite_sequence. Every User_
        /// table in the shared copy is dropped, then each local table missing from what remains is
        /// rebuilt there from the local file. Example: local {User_A, Cams}, shared {User_A,
        /// User_B, Cams}: User_A and User_B are dropped, User_A is copied back, User_B stays gone
        /// and Cams is left as it was.
        /// </summary>
        private void SyncDatabases(string Source, string Destination, string Database)
        {
            List<string> TablesSource = GetTables("Data Source=" + Address_Of_Bases + "\\" + Database + ".xml");
            List<string> TablesDestination = GetTables("Data Source=C:\\Users\\Public\\SharedLibrary\\" + Database + ".xml");
            // Two lists of the shared tables: TablesDestination is walked by index while
            // TablesDestinationEdited loses each dropped name, so removing names never shifts the
            // loop's positions.
            List<string> TablesDestinationEdited = GetTables("Data Source=C:\\Users\\Public\\SharedLibrary\\" + Database + ".xml");
            //remove 'empty' tables from list
            TablesSource.Remove("Options");
            TablesSource.Remove("Options_Hard");
            TablesSource.Remove("Full_Table");
            TablesSource.Remove("sqlite_sequence");
            TablesDestination.Remove("Options");
            TablesDestination.Remove("Options_Hard");
            TablesDestination.Remove("Full_Table");
            TablesDestination.Remove("sqlite_sequence");
            TablesDestinationEdited.Remove("Options");
            TablesDestinationEdited.Remove("Options_Hard");
            TablesDestinationEdited.Remove("Full_Table");
            TablesDestinationEdited.Remove("sqlite_sequence");
            //search user tabales and delete
            for (int i = 0; i < TablesDestination.Count(); i++)
            {
                // StartsWith here is case-sensitive; names made by Button_Tables_Add_Click begin
                // with exactly 'User_'.
                if (TablesDestination[i].StartsWith("User_"))
                {
                    // Dropping deletes the rows first, so the shared copy's own delete trigger
                    // clears their Full_Table copies there before the new rows arrive.
                    DropTableFromDest(Database, TablesDestination[i]);
                    TablesDestinationEdited.Remove(TablesDestination[i]);
                }
            }
            //search tables in destination
            for (int i = 0; i < TablesSource.Count(); i++)
            {
                //if table in source but NOT in original destination create table and copy information
                if (!TablesDestinationEdited.Contains(TablesSource[i]))
                {
                    // Contains compares exactly, case included. After the loop above, every local
                    // User_ table is missing from the list and is copied; any other table is
                    // copied only when the shared copy lacks it.
                    CreateTableFromAnotherDatabase("Data Source=C:\\Users\\Public\\SharedLibrary\\" + Database + ".xml", Database, TablesSource[i]);
                }
            }

            //очистка листов для следующей итерации

            TablesSource.Clear();
            TablesDestination.Clear();
            TablesDestinationEdited.Clear();

        }
        
        /// <summary>
        /// Same statements in the same order as DropTable, but against the copy of the base in the
        /// shared library folder, which the connection names directly.
        /// </summary>
        private void DropTableFromDest(string Database, string TableName)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=C:\\Users\\Public\\SharedLibrary\\" + Database + ".xml;Version=3"))
            {
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {
                    string DeleteTable = "DELETE FROM " + QuoteIdentifier(TableName);
                    string DeleteFullBecauseDeleteUserTable = "DROP TRIGGER " + QuoteIdentifier("Delete_From_Full_Because_" + TableName);
                    string InsertToFullFromUser = "DROP TRIGGER " + QuoteIdentifier("Insert_to_Full_from_" + TableName);
                    string UpdateFullBecauseUserTableWasUpdate = "DROP TRIGGER " + QuoteIdentifier("Update_Full_Because_" + TableName);
                    string DropTable = "DROP TABLE " + QuoteIdentifier(TableName);
                    command.CommandText = DeleteTable;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    command.CommandText = DeleteFullBecauseDeleteUserTable;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    command.CommandText = InsertToFullFromUser;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    command.CommandText = UpdateFullBecauseUserTableWasUpdate;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    command.CommandText = DropTable;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                }
                conn.Close();
            }
        }
        /// <summary>
        /// Runs the same statements as DropTableFromDest against the shared library copy of the
        /// base.
        /// </summary>
        private void DropTableAndDeleteFromFull(string Database, string TableName)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=C:\\Users\\Public\\SharedLibrary\\" + Database + ".xml;Version=3"))
            {
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {
                    string DeleteTable = "DELETE FROM " + QuoteIdentifier(TableName);
                    string DeleteFullBecauseDeleteUserTable = "DROP TRIGGER " + QuoteIdentifier("Delete_From_Full_Because_" + TableName);
                    string InsertToFullFromUser = "DROP TRIGGER " + QuoteIdentifier("Insert_to_Full_from_" + TableName);
                    string UpdateFullBecauseUserTableWasUpdate = "DROP TRIGGER " + QuoteIdentifier("Update_Full_Because_" + TableName);
                    string DropTable = "DROP TABLE " + QuoteIdentifier(TableName);
                    command.CommandText = DeleteTable;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    command.CommandText = DeleteFullBecauseDeleteUserTable;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    command.CommandText = InsertToFullFromUser;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    command.CommandText = UpdateFullBecauseUserTableWasUpdate;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    command.CommandText = DropTable;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                }
                conn.Close();
            }
        }
        /// <summary>
        /// Builds one table in the database named by DestinationString and fills it from the local
        /// base file, attached as schema 'Source'. The table and its three triggers are created
        /// before the rows are copied, so the insert trigger adds each copied row to the
        /// destination's Full_Table. The copy uses select *, so the column list here must match the
        /// local table column for column, ID included, and the ID values are copied as they are.
        /// </summary>
        public void CreateTableFromAnotherDatabase(string DestinationString, string Database, string TableName)
        {
            using (SQLiteConnection conn = new SQLiteConnection(DestinationString))
            {
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {
                    //строка присоединения исходной базы
                    command.CommandText = "ATTACH DATABASE @SourcePath as 'Source'";
                    // The file path of the attached base is bound as a parameter; the schema name
                    // after 'as' is written into the statement.
                    command.Parameters.AddWithValue("@SourcePath", Address_Of_Bases + "\\" + Database + ".xml");
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    command.Parameters.Clear();
                    //создать таблицу с подходящей структурой
                    command.CommandText = "create table IF NOT EXISTS " + QuoteIdentifier(TableName) + "([ID] INTEGER PRIMARY KEY AUTOINCREMENT,[Manufacturer] STRING, [Model] STRING, [Comment] STRING, [Manuf] STRING, [Mod] STRING, [Sysname] STRING, [INs] STRING, [OUTs] STRING, [Width] DOUBLE, [Height] DOUBLE, [Depth] DOUBLE, [Power] DOUBLE, [Options] STRING DEFAULT No,[Options_Hard] STRING DEFAULT No, [Type] STRING DEFAULT Square, [User] STRING DEFAULT Yes)";
                    command.CommandType = CommandType.Text;
                    // The three triggers below are the same ones Button_Tables_Add_Click creates,
                    // so a table rebuilt here can later be dropped by DropTableFromDest.
                    command.ExecuteNonQuery();
                    //создать триггеры
                    //на удаление таблицы
                    command.CommandText = "CREATE TRIGGER " + QuoteIdentifier("Delete_From_Full_Because_" + TableName) + " AFTER DELETE ON " + QuoteIdentifier(TableName) + " BEGIN DELETE FROM Full_Table WHERE OLD.Model = Model AND OLD.Manufacturer = Manufacturer AND User = 'Yes';END;";
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    //на создание девайса
                    string InsertToFull_FromUserTable = "CREATE TRIGGER " + QuoteIdentifier("Insert_to_Full_from_" + TableName) + @"
            AFTER INSERT
            ON " + QuoteIdentifier(TableName) + @"
            BEGIN
                            INSERT INTO Full_Table (
                               Manufacturer,
                               Model,
                               Comment,
                               Manuf,
                               Mod,
                               Sysname,
                               INs,
                               OUTs,
                               Width,
                               Height,
                               Depth,
                               Power,
                               Options,
                               Options_Hard,
                               Type,
                               User
                           )
                           VALUES (
                               NEW.Manufacturer,
                               NEW.Model,
                               NEW.Comment,
                               NEW.Manuf,
                               NEW.Mod,
                               NEW.Sysname,
                               NEW.INs,
                               NEW.OUTs,
                               NEW.Width,
                               NEW.Height,
                               NEW.Depth,
                               NEW.Power,
                               NEW.Options,
                               NEW.Options_Hard,
                               NEW.Type,
                               NEW.User
                           );
            END;";
                    command.CommandText = InsertToFull_FromUserTable;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    //триггер на обновление таблицы
                    string UpdateFullBecauseUserTableWasUpdate = "CREATE TRIGGER " + QuoteIdentifier("Update_Full_Because_" + TableName) + @"
            AFTER UPDATE
            ON " + QuoteIdentifier(TableName) + @"
        BEGIN
            UPDATE Full_Table
            SET Manufacturer = NEW.Manufacturer,
            Model = NEW.Model,
            Comment = NEW.Comment,
            Manuf = NEW.Manuf,
            Mod = NEW.Mod,
            Sysname = NEW.Sysname,
            INs = NEW.INs,
            OUTs = NEW.OUTs,
            Width = NEW.Width,
            Height = NEW.Height,
            Depth = NEW.Depth,
            Power = NEW.Power,
            Options = NEW.Options,
            Options_Hard = NEW.Options_Hard,
            Type = NEW.Type,
            User = NEW.User
             WHERE OLD.Model = Model AND OLD.Manufacturer = Manufacturer AND OLD.User = User;
        END;";
                    command.CommandText = UpdateFullBecauseUserTableWasUpdate;
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                    //скопировать таблицу с исходной в создаваемуб
                    command.CommandText = "insert into " + QuoteIdentifier(TableName) + "  select * from Source." + QuoteIdentifier(TableName);
                    command.CommandType = CommandType.Text;
                    command.ExecuteNonQuery();
                }
                conn.Close();
            }
        }
        
        /// <summary>
        /// Lists table names from ADO.NET schema metadata: the 'Tables' collection has one row per
        /// table, with the table name in column 2. The connection string is used as given, so
        /// callers supply the Data Source.
        /// </summary>
        public static List<string> GetTables(string connectionString)
        {
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                connection.Open();
                DataTable tables = connection.GetSchema("Tables");

                List<string> tableList = new List<string>();

                foreach (DataRow row in tables.Rows)
                {
                    tableList.Add(row[2].ToString());
                }
                return tableList;
            }
        }

        /// <summary>
        /// Deletes the selected model from the selected table after confirmation, then reloads the
        /// models. Rows are matched by Model alone, so every row of that model in the table goes,
        /// whatever its Manufacturer; in tables made by Button_Tables_Add_Click the delete trigger
        /// then removes each row's copy from Full_Table.
        /// </summary>
        private void Button_Devices_Remove_Click(object sender, RoutedEventArgs e)
        {
            if (Listbox_Devices.SelectedValue == null) return;
            string BaseName = getBaseName();
            DataRowView TableRow = getTableRow();
            string TableName = TableRow[0].ToString();
            DataRowView DeviceRow = getDeviceRow();
            string DeviceName = DeviceRow[0].ToString();
            AreYouSure delete = new AreYouSure("Are you really want to delete " + DeviceName + " device?");
            delete.ShowDialog();
            if (delete.DialogResult != true)
            {
                return;
            }
            else
            {
                string connectionString = "Data Source=" + Address_Of_Bases + "\\" + BaseName + ".xml;Version=3";
                using (SQLiteConnection conn = new SQLiteConnection(connectionString))
                {
                    conn.Open();
                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        // The model is bound as a parameter, while the table name is quoted into
                        // the text.
                        command.CommandText = "DELETE FROM " + QuoteIdentifier(TableName) + " WHERE Model=@Model";
                        command.Parameters.AddWithValue("@Model", DeviceName);
                        command.CommandType = CommandType.Text;
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                FillDataComboTables(BaseName, TableName, Listbox_Devices);
            }
        }

        private void BTN_ManageShared_Click(object sender, RoutedEventArgs e)
        {
            // Opens the shared library window as a modal dialog; this window waits until it
            // closes.
            ManageShared Manager = new ManageShared();
            Manager.ShowDialog();
        }

        private void Button_Tables_Add_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Repeats the import for each listed base in list order: a plain copy when the shared
        /// library has no file of that name, otherwise a sync followed by a 100 ms pause. One
        /// message is shown at the end; an exception for any base stops the loop and leaves the
        /// bases after it unsynced.
        /// </summary>
        private void Sync_All_BTN_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < Listbox_Base.Items.Count; i++)
            {
                // The base list holds strings, so each item's ToString is the base name.
                string BaseName = Listbox_Base.Items.GetItemAt(i).ToString();
                if (!System.IO.File.Exists("C:\\Users\\Public\\SharedLibrary\\" + BaseName + ".xml"))
                {
                    System.IO.File.Copy(Address_Of_Bases + "\\" + BaseName + ".xml", "C:\\Users\\Public\\SharedLibrary\\" + BaseName + ".xml");
                }
                else
                {
                    SyncDatabases(Address_Of_Bases + "\\" + BaseName + ".xml", "C:\\Users\\Public\\SharedLibrary\\" + BaseName + ".xml", BaseName);
                    Thread.Sleep(100);
                }
            }
            Added Synchronised = new Added("Synchronization of all databases was successful");
            Synchronised.ShowDialog();
        }

        private void TextBox_Find_Device_TextChanged(object sender, TextChangedEventArgs e)
        {
            string SearchText = TextBox_Find_Device.Text;
            // Searches only the currently selected table of the current base; the text is passed
            // as a parameter, wrapped in % so it matches anywhere in Model. A base with no tables
            // leaves Table naming a table of the previous base, so nothing is searched then.
            if (Listbox_Tables.Items.Count == 0) return;
            string connectionString = "Data Source=" + Address_Of_Bases + "\\" + Database + ".xml;Version=3";
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                // Unlike FillDataComboTables the column is not aliased, so the list's
                // DisplayMemberPath is switched to Model; column 0 still holds the model, so the
                // device handlers read it the same way. SQLite's LIKE ignores ASCII case, and a
                // '%' or '_' typed by the user acts as a wildcard: 'x1' matches 'AX1-B'.
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT Model from " + QuoteIdentifier(Table) + " WHERE Model LIKE @Pattern ORDER BY Model", conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@Pattern", "%" + SearchText + "%");
                    DataSet myData = new DataSet();
                    // Fill names the DataTable after the table; as the only table in the DataSet
                    // it is Tables[0].
                    adapter.Fill(myData, Table);
                    Listbox_Devices.ItemsSource = myData.Tables[0].DefaultView;
                    Listbox_Devices.DisplayMemberPath = "Model";
                }
                conn.Close();
            }
        }

        private void Choose_Folder_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            System.Windows.Forms.DialogResult result = folderBrowserDialog.ShowDialog();
            // A cancelled dialog keeps the saved folder.
            if (result != System.Windows.Forms.DialogResult.OK) return;
            // Deleting and recreating config.ini leaves it holding only the new path, in the form
            // the constructor reads back.
            string AddressDialog = folderBrowserDialog.SelectedPath;
            string path = AppDomain.CurrentDomain.BaseDirectory;
            if (File.Exists(path + "config.ini"))
            {File.Delete(path + "config.ini");}
            FileStream Temp = File.Create(path + "config.ini");
            Temp.Close();
            // The new folder takes effect only at the next start; Address_Of_Bases is not changed
            // here.
            File.AppendAllText(path + "config.ini", AddressDialog);
        }

        /// <summary>
        /// Loads ten fields of the selected device and opens CreateDevice with them as an editor,
        /// then reloads the models. Table and Device are refreshed from the current selection, and
        /// the row is found by Manufacturer equal to the base name and Model equal to the device,
        /// as in Get_All_Info_About_Device.
        /// </summary>
        private void EditDeviceBTN_Click(object sender, RoutedEventArgs e)
        {
            if (Listbox_Devices.SelectedValue == null) return;
            string BaseName = getBaseName();
            DataRowView TableRow = getTableRow();
            Table = TableRow[0].ToString();
            DataRowView DeviceRow = getDeviceRow();
            Device = DeviceRow[0].ToString();
            string EditManuf = "";
            string EditMod = "";
            string EditSysname = "";
            string EditINs = "";
            string EditOUTs = "";
            string EditPower = "";
            string EditComment = "";
            string EditWidth = "";
            string EditHeight = "";
            string EditDepth = "";
            string connectionString = "Data Source=" + Address_Of_Bases + "\\" + BaseName + ".xml;Version=3";
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {
                    // As in Get_All_Info_About_Device, '||' with any NULL column gives NULL for
                    // the whole string, so all ten columns need values; the DOUBLE columns arrive
                    // as text.
                    command.CommandText = "SELECT Manuf || '?' || Mod || '?' || Sysname || '?' || INs || '?' || OUTs || '?' || Power || '?' || Comment || '?' || Width || '?' || Height || '?' || Depth  FROM " + QuoteIdentifier(Table) + " WHERE Manufacturer =  @Manufacturer AND Model = @Model";
                    command.Parameters.AddWithValue("@Manufacturer", BaseName);
                    command.Parameters.AddWithValue("@Model", Device);
                    command.CommandType = CommandType.Text;
                    var TempString = command.ExecuteScalar().ToString();
                    command.ExecuteNonQuery();
                    // Same '?' joining as the device info query, but with ten fields in a
                    // different order: Comment at 6 and Width, Height, Depth as the last three. A
                    // '?' in Comment gives extra parts, which are joined back into the comment.
                    string[] Informations = TempString.Split('?');
                    EditManuf = Informations[0];
                    EditMod = Informations[1];
                    EditSysname = Informations[2];
                    EditINs = Informations[3];
                    EditOUTs = Informations[4];
                    EditPower = Informations[5];
                    // Worked example: a comment 'a?b' gives eleven parts; Length - 9 = 2, so parts
                    // 6 and 7 are joined back into 'a?b', and Width, Height and Depth come from
                    // parts 8, 9 and 10. With no '?' in the comment there are ten parts, and only
                    // part 6 is taken.
                    EditComment = string.Join("?", Informations, 6, Informations.Length - 9);
                    EditWidth = Informations[Informations.Length - 3];
                    EditHeight = Informations[Informations.Length - 2];
                    EditDepth = Informations[Informations.Length - 1];
                }
                conn.Close();
            }
            // Unlike the add path, this CreateDevice call also receives the device name and every
            // field read above, all as text.
            CreateDevice DeviceEditor = new CreateDevice(BaseName, Table, Device, Address_Of_Bases, EditINs, EditOUTs, EditManuf, EditMod, EditSysname, EditWidth, EditHeight, EditDepth, EditPower, EditComment);
            DeviceEditor.ShowDialog();
            FillDataComboTables(BaseName, Table, Listbox_Devices);
        }
    }
}
