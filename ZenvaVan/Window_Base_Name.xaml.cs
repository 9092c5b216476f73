/*
 * Asks for a base name. Typing is limited to letters, digits, underscore and dot, and spaces are
 * blocked. OK stores the text in a static field and closes with DialogResult true, and the caller
 * reads the name through getBaseName after ShowDialog returns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;

namespace ZenvaVan
{
    /// <summary>
    /// Interaction logic for Window_Base_Name.xaml
    /// </summary>
    public partial class Window_Base_Name : Window
    {
        public Window_Base_Name()
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen; 
            InitializeComponent();
        }

        /// <summary>
        /// Static, so getBaseName returns the last name confirmed in any instance, or "" if OK was
        /// never clicked.
        /// </summary>
        private static string Database_Name = "";
        private void Button_OK_Basename_Click(object sender, RoutedEventArgs e)
        {
            Database_Name = TextBox_Basename.Text;
            DialogResult = true;
            this.Close();
        }
        public string getBaseName()
        {
            return Database_Name;
        }

        private void TextBox_Basename_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void TextBox_Basename_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is blocked here because a WPF TextBox does not raise PreviewTextInput for the
            // space key.
            if (e.Key == Key.Space)   e.Handled = true;
        }
        private static bool IsTextAllowed(string text)    
        {          
            // Matches any character outside the allowed set. For "a-b" the '-' matches, so the
            // input is rejected.
            var regex = new Regex("[^0-9a-zA-Z_.]");
            return !regex.IsMatch(text);
        }
        private void TextBox_Basename_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsTextAllowed(e.Text);
        }
    }
}
