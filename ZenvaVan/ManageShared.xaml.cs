/*
 * Lets the user browse and delete SQLite files with the .xml extension in the public shared
 * library folder, and delete tables inside them. The constructor creates the folder if it is
 * missing, lists the file names without their extension, selects the first one and loads its
 * tables. The base list is filled through Items and the table list through ItemsSource bound to a
 * DataView. That makes a selected table a DataRowView whose column 0 holds the table name. The
 * delete handlers act on the current selections and then reload or refresh the lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Data.SQLite;

namespace ZenvaVan
{
    /// <summary>
    /// Interaction logic for ManageShared.xaml
    /// </summary>
    public partial class ManageShared : Window
    {
        /// <summary>
        /// Static, so the current base, the selected table row and the table name are shared by
        /// every window instance.
        /// </summary>
        private static string Database;
        private static System.Data.DataRowView DT;
        private static string Table;

        public ManageShared()
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Must run before Directory.GetFiles, which throws DirectoryNotFoundException for a
            // missing folder.
            CheckFolderExist(@"C:\Users\Public\SharedLibrary");
            InitializeComponent();
            ResizeMode = ResizeMode.CanMinimize;
            string[] filePaths = Directory.GetFiles(@"C:\\Users\\Public\\SharedLibrary", "*.xml");
            foreach (string filePath in filePaths) ListBox_BELDAVIO_Bases.Items.Add(System.IO.Path.GetFileNameWithoutExtension(filePath));
            if (ListBox_BELDAVIO_Bases.Items.Count != 0)
            {
                if (ListBox_BELDAVIO_Bases.SelectedIndex == -1) ListBox_BELDAVIO_Bases.SelectedIndex = 0;
                Database = ListBox_BELDAVIO_Bases.SelectedValue.ToString();
                FillDataComboBases(Database, ListBox_BELDAVIO_Tables);
            }
            if (ListBox_BELDAVIO_Tables.Items.Count != 0)
            {
                if (ListBox_BELDAVIO_Tables.SelectedIndex == -1) ListBox_BELDAVIO_Tables.SelectedIndex = 0;
                DT = (System.Data.DataRowView)ListBox_BELDAVIO_Tables.SelectedValue;
                Table = DT[0].ToString();
            }
        }
        private void FillDataComboBases(string Database, ListBox LB)
        {
            using (SQLiteConnection con = new System.Data.SQLite.SQLiteConnection("Data Source=C:\\Users\\Public\\SharedLibrary\\" + Database + ".xml;Version=3"))
            {
                con.Open();
                // Lists user tables from sqlite_master, sorted by name. It leaves out
                // sqlite_sequence and the Options, Options_Hard and Full_Table tables, so only the
                // remaining tables are offered for deletion.
                using (SQLiteDataAdapter ad = new SQLiteDataAdapter("SELECT name  FROM sqlite_master WHERE type='table' AND name IS NOT 'sqlite_sequence' AND name IS NOT 'Options' AND name IS NOT 'Options_Hard' AND name IS NOT 'Full_Table' ORDER BY name", con))
                {
                    System.Data.DataTable tbl = new System.Data.DataTable();
                    System.Data.DataSet ds = new System.Data.DataSet();
                    ad.Fill(ds);
                    LB.DisplayMemberPath = "name";
                    LB.ItemsSource = ds.Tables[0].DefaultView;
                }
                con.Close();
            }
        }

        private void ListBox_BELDAVIO_Bases_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ListBox_BELDAVIO_Bases.Items.Count != 0)
            {
                if (ListBox_BELDAVIO_Bases.SelectedIndex == -1) ListBox_BELDAVIO_Bases.SelectedIndex = 0;
                Database = ListBox_BELDAVIO_Bases.SelectedValue.ToString();
                FillDataComboBases(Database, ListBox_BELDAVIO_Tables);
                // Rebinding the table list leaves it with no selection, so the first table is
                // picked again.
                if (ListBox_BELDAVIO_Tables.SelectedIndex == -1) ListBox_BELDAVIO_Tables.SelectedIndex = 0;
            }
        }
        private void CheckFolderExist(string Path)
        {
            if (!Directory.Exists(Path))
            {
                DirectoryInfo di = Directory.CreateDirectory(Path);
            }
        }

        private void BTN_Delete_Click(object sender, RoutedEventArgs e)
        {
            // With no base selected there is nothing to delete.
            if (ListBox_BELDAVIO_Bases.SelectedItem == null) return;
            string BaseName = ListBox_BELDAVIO_Bases.SelectedItem.ToString();
            // The file is deleted before the list entry is removed. If File.Delete throws, for
            // example because the file is in use, the list keeps the base.
            File.Delete(@"C:\Users\Public\SharedLibrary\" + BaseName + ".xml");
            ListBox_BELDAVIO_Bases.Items.Remove(BaseName);
            ListBox_BELDAVIO_Bases.Items.Refresh();
            Added Message = new Added(BaseName + " was removed successfullly");
            Message.ShowDialog();
            if (ListBox_BELDAVIO_Bases.Items.Count == 0)
            {
                // With no bases left, the table list is cleared so it shows no tables of the
                // deleted file.
                ListBox_BELDAVIO_Tables.ItemsSource = null;
                ListBox_BELDAVIO_Bases.ItemsSource = null;
            }
            ListBox_BELDAVIO_Bases.Items.Refresh();
            ListBox_BELDAVIO_Tables.Items.Refresh();
        }

        private void BTN_Delete_Tables_Click(object sender, RoutedEventArgs e)
        {
            // After a deletion the rebuilt table list has no selection, and a base may have no
            // tables; then there is nothing to delete.
            if (ListBox_BELDAVIO_Bases.SelectedItem == null || ListBox_BELDAVIO_Tables.SelectedValue == null) return;
            string BaseName = ListBox_BELDAVIO_Bases.SelectedItem.ToString();
            DT = (System.Data.DataRowView)ListBox_BELDAVIO_Tables.SelectedValue;
            string TableName = DT[0].ToString();
            DropTable(BaseName, TableName);
            Added Message = new Added(TableName + " was removed successfullly");
            Message.ShowDialog();
            // Reloads the table list from the file so the dropped table disappears. The new
            // binding has no selection.
            FillDataComboBases(BaseName, ListBox_BELDAVIO_Tables);
            ListBox_BELDAVIO_Tables.Items.Refresh();
        }

        /// <summary>
        /// Quotes an SQL identifier by wrapping it in double quotes and doubling any quote inside,
        /// so my"t becomes "my""t". A null name becomes an empty quoted identifier.
        /// </summary>
        private static string QuoteName(string Name)
        {
            return "\"" + (Name ?? "").Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Deletes every row while the table's triggers still exist, so any delete trigger fires
        /// for each row. Then it drops the three triggers named after the table, and finally the
        /// table itself. If one of those triggers is absent, DROP TRIGGER raises an error and the
        /// later statements, including DROP TABLE, do not run.
        /// </summary>
        private void DropTable(string BaseName, string TableName)
        {
            using (SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection("Data Source=C:\\Users\\Public\\SharedLibrary\\" + BaseName + ".xml;Version=3"))
            {
                conn.Open();
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "DELETE FROM " + QuoteName(TableName);
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "DROP TRIGGER " + QuoteName("Delete_From_Full_Because_" + TableName);
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "DROP TRIGGER " + QuoteName("Insert_to_Full_from_" + TableName);
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "DROP TRIGGER " + QuoteName("Update_Full_Because_" + TableName);
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "DROP TABLE " + QuoteName(TableName);
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }
    }
}
