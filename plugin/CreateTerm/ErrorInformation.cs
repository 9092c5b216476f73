/*
 * A small message dialog that shows the given text centred in a label above an OK button, which
 * closes the active form.
 */
using System;
using System.Windows.Forms;

namespace CreateTerm
{
    public class ErrorInformation : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private System.ComponentModel.IContainer components = null;

        public ErrorInformation(string ErrorInformation)
        {
            InitializeComponent();
            // Replaces the designer placeholder with the caller's message; the label is 23 pixels
            // high, so long messages may not fit.
            label1.Text = ErrorInformation;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Closes Form.ActiveForm, the form that has focus, rather than a stored reference to
            // this one.
            Form.ActiveForm.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(334, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(142, 82);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ErrorInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(358, 162);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Name = "ErrorInformation";
            this.Text = "Information";
            this.ResumeLayout(false);
        }
    }
}
