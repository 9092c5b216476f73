/*
 * Asks for a table name. Typing is limited to letters, digits and underscore, and the space,
 * numeric-pad decimal and comma keys are blocked. OK stores the text in a static field and closes
 * with DialogResult true, and the caller reads it through getTableName.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace ZenvaVan
{
    /// <summary>
    /// Interaction logic for Window_Table_Name.xaml
    /// </summary>
    public partial class Window_Table_Name : Window
    {
        public Window_Table_Name()
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
        }
        /// <summary>
        /// Static, so the last confirmed name survives across instances. It stays "" until OK is
        /// first clicked.
        /// </summary>
        private static string Table_Name = "";

        private void TextBox_Tablename_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        public string getTableName()
        {
            return Table_Name;
        }

        private void Button_OK_Tablename_Click_1(object sender, RoutedEventArgs e)
        {
            Table_Name = TextBox_Tablename.Text;
            DialogResult = true;
            this.Close();
        }

        private static bool IsTextAllowed(string text)
        {
            // Unlike the base-name dialog, a dot is not allowed here. Any character outside
            // letters, digits and underscore makes IsTextAllowed return false.
            var regex = new Regex("[^0-9a-zA-Z_]+");
            return !regex.IsMatch(text);
        }
        private void TextBox_Tablename_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsTextAllowed(e.Text);
        }

        private void TextBox_Tablename_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space must be caught in PreviewKeyDown because WPF raises no PreviewTextInput for
            // it.
            if ( e.Key == Key.Space || e.Key == Key.Decimal || e.Key == Key.OemComma) e.Handled = true;
        }
    }
}
