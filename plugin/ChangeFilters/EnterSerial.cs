/*
 * Prompt for a serial number: the OK button, which Enter also presses as the AcceptButton, sets
 * DialogResult to OK and closes the form, and getEnteredSerial then returns the text exactly as
 * typed.
 */
using System;
using System.Windows.Forms;

namespace ChangeFilters
{
    /// <summary>
    /// Small dialog that asks for the serial number and hands back the text typed.
    /// </summary>
    public class EnterSerial : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;

        public EnterSerial()
        {
            InitializeComponent();
        }

        public string getEnteredSerial()
        {
            return textBox1.Text;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Size = new System.Drawing.Size(334, 23);
            this.label1.Text = "Serial number:";
            this.textBox1.Location = new System.Drawing.Point(12, 41);
            this.textBox1.Size = new System.Drawing.Size(334, 20);
            this.button1.Location = new System.Drawing.Point(142, 72);
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.AcceptButton = this.button1;
            this.ClientSize = new System.Drawing.Size(358, 107);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Enter Serial";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
