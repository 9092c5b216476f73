using System;
using System.Windows;
using System.Windows.Controls;

namespace ElmeDor
{
    /// <summary>
    /// Interaction logic for AddSoftOption.xaml
    /// </summary>
    public partial class AddSoftOption : Window
    {
        /// <summary>
        /// Form for a new option's name and description, centred on screen.
        /// </summary>
        public AddSoftOption()
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
        }

        private void AddOptionBTN_Click(object sender, RoutedEventArgs e)
        {
            String Name_Str = "";
            String Descr_Stri = "";

            // An empty box yields an empty string, not null.
            Name_Str = OptName_TextBox.Text;
            Descr_Stri = OptDescr_TextBox.Text;
        }
    }
}
