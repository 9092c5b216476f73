/*
 * Confirmation dialog that shows the given text and reports the user's choice through
 * DialogResult.
 */
using System.Windows;
using System.Windows.Controls;

namespace ElmeDor
{
    /// <summary>
    /// Interaction logic for AreYouSure.xaml
    /// </summary>
    public partial class AreYouSure : Window
    {
        public AreYouSure(string Text)
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();

            TextBox_Delete.Text = Text;
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void Delete_Yes_Click(object sender, RoutedEventArgs e)
        {
            // Assigning DialogResult is what lets the caller's ShowDialog return true.
            this.DialogResult = true;
            Close();
        }

        private void Delete_No_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false, the same as
            // closing the window.
            Close();
        }
    }
}
