namespace ChangeFilters
{
    partial class Change_Filters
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.Video = new System.Windows.Forms.CheckBox();
            this.Audio = new System.Windows.Forms.CheckBox();
            this.Network = new System.Windows.Forms.CheckBox();
            this.Control = new System.Windows.Forms.CheckBox();
            this.Sync = new System.Windows.Forms.CheckBox();
            this.Fibre = new System.Windows.Forms.CheckBox();
            this.PowerSupply = new System.Windows.Forms.CheckBox();
            this.Save = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.Data = new System.Windows.Forms.CheckBox();
            this.VideoAnalog = new System.Windows.Forms.CheckBox();
            this.AudioAnalog = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(8, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(184, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Choose filters";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Video
            // 
            this.Video.AutoSize = true;
            this.Video.Location = new System.Drawing.Point(59, 51);
            this.Video.Name = "Video";
            this.Video.Size = new System.Drawing.Size(85, 17);
            this.Video.TabIndex = 1;
            this.Video.Text = "Video Digital";
            this.Video.UseVisualStyleBackColor = true;
            this.Video.CheckedChanged += new System.EventHandler(this.Video_CheckedChanged);
            // 
            // Audio
            // 
            this.Audio.AutoSize = true;
            this.Audio.Location = new System.Drawing.Point(59, 98);
            this.Audio.Name = "Audio";
            this.Audio.Size = new System.Drawing.Size(85, 17);
            this.Audio.TabIndex = 2;
            this.Audio.Text = "Audio Digital";
            this.Audio.UseVisualStyleBackColor = true;
            this.Audio.CheckedChanged += new System.EventHandler(this.Audio_CheckedChanged);
            // 
            // Network
            // 
            this.Network.AutoSize = true;
            this.Network.Location = new System.Drawing.Point(59, 146);
            this.Network.Name = "Network";
            this.Network.Size = new System.Drawing.Size(66, 17);
            this.Network.TabIndex = 3;
            this.Network.Text = "Network";
            this.Network.UseVisualStyleBackColor = true;
            this.Network.CheckedChanged += new System.EventHandler(this.Network_CheckedChanged);
            // 
            // Control
            // 
            this.Control.AutoSize = true;
            this.Control.Location = new System.Drawing.Point(59, 169);
            this.Control.Name = "Control";
            this.Control.Size = new System.Drawing.Size(59, 17);
            this.Control.TabIndex = 4;
            this.Control.Text = "Control";
            this.Control.UseVisualStyleBackColor = true;
            this.Control.CheckedChanged += new System.EventHandler(this.Control_CheckedChanged);
            // 
            // Sync
            // 
            this.Sync.AutoSize = true;
            this.Sync.Location = new System.Drawing.Point(59, 192);
            this.Sync.Name = "Sync";
            this.Sync.Size = new System.Drawing.Size(50, 17);
            this.Sync.TabIndex = 5;
            this.Sync.Text = "Sync";
            this.Sync.UseVisualStyleBackColor = true;
            this.Sync.CheckedChanged += new System.EventHandler(this.Sync_CheckedChanged);
            // 
            // Fibre
            // 
            this.Fibre.AutoSize = true;
            this.Fibre.Location = new System.Drawing.Point(59, 215);
            this.Fibre.Name = "Fibre";
            this.Fibre.Size = new System.Drawing.Size(49, 17);
            this.Fibre.TabIndex = 6;
            this.Fibre.Text = "Fibre";
            this.Fibre.UseVisualStyleBackColor = true;
            this.Fibre.CheckedChanged += new System.EventHandler(this.Fibre_CheckedChanged);
            // 
            // PowerSupply
            // 
            this.PowerSupply.AutoSize = true;
            this.PowerSupply.Location = new System.Drawing.Point(59, 261);
            this.PowerSupply.Name = "PowerSupply";
            this.PowerSupply.Size = new System.Drawing.Size(91, 17);
            this.PowerSupply.TabIndex = 7;
            this.PowerSupply.Text = "Power Supply";
            this.PowerSupply.UseVisualStyleBackColor = true;
            this.PowerSupply.CheckedChanged += new System.EventHandler(this.PowerSupply_CheckedChanged);
            // 
            // Save
            // 
            this.Save.Location = new System.Drawing.Point(59, 299);
            this.Save.Name = "Save";
            this.Save.Size = new System.Drawing.Size(91, 37);
            this.Save.TabIndex = 8;
            this.Save.Text = "Save";
            this.Save.UseVisualStyleBackColor = true;
            this.Save.Click += new System.EventHandler(this.Save_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(73, 352);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "BELDAVIO®";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 352);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "B.1";
            // 
            // Data
            // 
            this.Data.AutoSize = true;
            this.Data.Location = new System.Drawing.Point(59, 238);
            this.Data.Name = "Data";
            this.Data.Size = new System.Drawing.Size(49, 17);
            this.Data.TabIndex = 12;
            this.Data.Text = "Data";
            this.Data.UseVisualStyleBackColor = true;
            // 
            // VideoAnalog
            // 
            this.VideoAnalog.AutoSize = true;
            this.VideoAnalog.Location = new System.Drawing.Point(59, 75);
            this.VideoAnalog.Name = "VideoAnalog";
            this.VideoAnalog.Size = new System.Drawing.Size(89, 17);
            this.VideoAnalog.TabIndex = 13;
            this.VideoAnalog.Text = "Video Analog";
            this.VideoAnalog.UseVisualStyleBackColor = true;
            // 
            // AudioAnalog
            // 
            this.AudioAnalog.AutoSize = true;
            this.AudioAnalog.Location = new System.Drawing.Point(59, 122);
            this.AudioAnalog.Name = "AudioAnalog";
            this.AudioAnalog.Size = new System.Drawing.Size(89, 17);
            this.AudioAnalog.TabIndex = 14;
            this.AudioAnalog.Text = "Audio Analog";
            this.AudioAnalog.UseVisualStyleBackColor = true;
            // 
            // Change_Filters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(204, 391);
            this.Controls.Add(this.AudioAnalog);
            this.Controls.Add(this.VideoAnalog);
            this.Controls.Add(this.Data);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Save);
            this.Controls.Add(this.PowerSupply);
            this.Controls.Add(this.Fibre);
            this.Controls.Add(this.Sync);
            this.Controls.Add(this.Control);
            this.Controls.Add(this.Network);
            this.Controls.Add(this.Audio);
            this.Controls.Add(this.Video);
            this.Controls.Add(this.label1);
            this.Name = "Change_Filters";
            this.Text = "Change_Filters";
            this.Load += new System.EventHandler(this.Change_Filters_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox Video;
        private System.Windows.Forms.CheckBox Audio;
        private System.Windows.Forms.CheckBox Network;
        private System.Windows.Forms.CheckBox Control;
        private System.Windows.Forms.CheckBox Sync;
        private System.Windows.Forms.CheckBox Fibre;
        private System.Windows.Forms.CheckBox PowerSupply;
        private System.Windows.Forms.Button Save;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox Data;
        private System.Windows.Forms.CheckBox VideoAnalog;
        private System.Windows.Forms.CheckBox AudioAnalog;
    }
}
