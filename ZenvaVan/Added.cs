/*
 * Shows the given text in a window centred on the screen and closes it when the button is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenvaVan
{
    /// <summary>
    /// Interaction logic for Added.xaml
    /// </summary>
    public partial class Added : Window
    {
        public Added(string Text)
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();

            // This must come after InitializeComponent, because TextBox_Added is only created from
            // the markup there.
            TextBox_Added.Text = Text;
        }

        private void BTN_Element_Added_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void TextBox_Added_TextChanged(object sender, TextChangedEventArgs e)
        {
          
        }
    }
}
