/*
 * A warning dialog that lists device names in a list box and closes when Ok is clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ChangeFilters
{
    public partial class NotExistedDevices : Form
    {
        public NotExistedDevices(List<string> NotExistedDevices_spisok)
        {
            InitializeComponent();

            // Binding shows each string of the given list as one row.
            NotExistedDevices_listbox.DataSource = NotExistedDevices_spisok;
        }

        private void NotExistedDevices_listbox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void NotExistedDevices_Load(object sender, EventArgs e)
        {

        }

        private void NotExisted_BTN_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
