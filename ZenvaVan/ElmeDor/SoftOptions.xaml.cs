/*
 * Shows the software option names stored for one manufacturer and model in a SQLite file, and
 * reloads the list after the add-option dialog closes. The constructor keeps the database name,
 * device and folder in fields so the click handler can rebuild the query later. The list box is
 * bound to a DataView of the query result and shows its OptName column.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Data;
using System.Data.SQLite;

namespace ElmeDor
{
    /// <summary>
    /// Interaction logic for SoftOptions.xaml
    /// </summary>
    public partial class SoftOptions : Window
    {
        private string Database_local, Device_local, Address_Of_Bases_local;

        public SoftOptions(string Database, string Table, string Device, string Address_Of_Bases)
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
            Database_local = Database; Device_local = Device; Address_Of_Bases_local = Address_Of_Bases;
            FillSoftOptLB(Database, Device, Listbox_SoftOptions, Address_Of_Bases);
        }

        private void Listbox_SoftOptions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void FillSoftOptLB(string Database, string Device, ListBox LB, string Address_Of_Bases)
        {
            // Opens "<folder>\<Database>.xml" as a SQLite version 3 file. The same Database value
            // is also used below as the Manufacturer filter, so the file name and the manufacturer
            // match.
            using (SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(@"Data Source=" + Address_Of_Bases + "\\" + Database + ".xml;Version=3"))
            {
                con.Open();
                using (SQLiteDataAdapter ad = new SQLiteDataAdapter("select OptName from Options where Manufacturer = @Manufacturer AND Model = @Model ORDER BY OptName", con))
                {
                    ad.SelectCommand.Parameters.AddWithValue("@Manufacturer", Database ?? "");
                    ad.SelectCommand.Parameters.AddWithValue("@Model", Device ?? "");
                    System.Data.DataSet ds = new System.Data.DataSet();
                    ad.Fill(ds);
                    LB.DisplayMemberPath = "OptName";
                    LB.ItemsSource = ds.Tables[0].DefaultView;
                }
                con.Close();
            }
        }

        private void Add_SoftOption_BTN_Click(object sender, RoutedEventArgs e)
        {
            AddSoftOption OptionCreator = new AddSoftOption(Database_local, Device_local, Address_Of_Bases_local);
            // ShowDialog blocks until the dialog closes, so the reload on the next line includes
            // any option it saved.
            OptionCreator.ShowDialog();
            FillSoftOptLB(Database_local, Device_local, Listbox_SoftOptions, Address_Of_Bases_local);
        }
    }
}
