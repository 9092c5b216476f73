namespace ChangeFilters
{
    partial class NotExistedDevices
    {
        private System.ComponentModel.IContainer components = null;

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
            this.NotExistedDevices_listbox = new System.Windows.Forms.ListBox();
            this.NotExisted_BTN = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(65, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "These devices were not found in your databases.";
            // 
            // NotExistedDevices_listbox
            // 
            this.NotExistedDevices_listbox.FormattingEnabled = true;
            this.NotExistedDevices_listbox.Location = new System.Drawing.Point(12, 25);
            this.NotExistedDevices_listbox.Name = "NotExistedDevices_listbox";
            this.NotExistedDevices_listbox.Size = new System.Drawing.Size(346, 368);
            this.NotExistedDevices_listbox.TabIndex = 1;
            this.NotExistedDevices_listbox.SelectedIndexChanged += new System.EventHandler(this.NotExistedDevices_listbox_SelectedIndexChanged);
            // 
            // NotExisted_BTN
            // 
            this.NotExisted_BTN.Location = new System.Drawing.Point(100, 399);
            this.NotExisted_BTN.Name = "NotExisted_BTN";
            this.NotExisted_BTN.Size = new System.Drawing.Size(150, 47);
            this.NotExisted_BTN.TabIndex = 2;
            this.NotExisted_BTN.Text = "Ok";
            this.NotExisted_BTN.UseVisualStyleBackColor = true;
            this.NotExisted_BTN.Click += new System.EventHandler(this.NotExisted_BTN_Click);
            // 
            // NotExistedDevices
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(370, 464);
            this.Controls.Add(this.NotExisted_BTN);
            this.Controls.Add(this.NotExistedDevices_listbox);
            this.Controls.Add(this.label1);
            this.Name = "NotExistedDevices";
            this.Text = "Warning";
            this.Load += new System.EventHandler(this.NotExistedDevices_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox NotExistedDevices_listbox;
        private System.Windows.Forms.Button NotExisted_BTN;
    }
}
