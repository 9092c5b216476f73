/*
 * Collects an option name and description from two text boxes and inserts them as one row into the
 * Options table of an SQLite database file. The three constructor values pick that file and fill
 * the row's Manufacturer and Model columns. The constructor only stores them. Each click of the
 * add button opens, writes, disposes and then closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data.SQLite;

namespace ElmeDor
{
    /// <summary>
    /// Interaction logic for AddSoftOption.xaml
    /// </summary>
    public partial class AddSoftOption : Window
    {
        private string Database_local, Device_local, Address_Of_Bases_local;

        public AddSoftOption(string Database, string Device, string Address_Of_Bases)
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
            // Database is used twice, as part of the file name and as the Manufacturer value.
            Database_local = Database; Device_local = Device; Address_Of_Bases_local = Address_Of_Bases;
        }

        private void AddOptionBTN_Click(object sender, RoutedEventArgs e)
        {
            String Name_Str = "";
            String Descr_Stri = "";

            Name_Str = OptName_TextBox.Text;
            Descr_Stri = OptDescr_TextBox.Text;
            // Manufacturer and Model are stored as SoftOptions reads them: the base and the device, null as "".
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + Address_Of_Bases_local + "\\" + Database_local + ".xml;Version=3"))
            {
                // The file is the base folder, a backslash, the database name and ".xml": folder
                // C:\Bases with name base1 gives C:\Bases\base1.xml.
                conn.Open();
                using (SQLiteCommand command = conn.CreateCommand())
                {
                    // Values are bound as parameters, not spliced into the SQL text.
                    command.CommandText = "INSERT INTO Options (Manufacturer,Model,OptName,Comment) VALUES (@Manufacturer,@Model,@OptName,@Comment)";
                    command.Parameters.AddWithValue("@Manufacturer", Database_local ?? "");
                    command.Parameters.AddWithValue("@Model", Device_local ?? "");
                    // Text box contents go in as typed, so an empty box stores an empty string.
                    command.Parameters.AddWithValue("@OptName", Name_Str);
                    command.Parameters.AddWithValue("@Comment", Descr_Stri);
                    command.ExecuteNonQuery();
                }
                conn.Close();
            }
            // This is reached only after the insert succeeds; if opening or executing throws, the
            // window stays open.
            Close();
        }
    }
}
