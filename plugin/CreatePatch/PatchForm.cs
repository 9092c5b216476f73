/*
 * Collects the patch panel settings and converts them on request. Every text box and radio button
 * reports its changes to Input_Changed, which reruns SetButton, so Create is enabled only while
 * all required inputs are present and the three number boxes parse. KeyPress filters keep the
 * number boxes to digits and the name to letters, digits and dots. The getters read the controls
 * each time they are called, so they return whatever the controls hold at that moment.
 */
using System;
using System.Windows.Forms;

namespace CreatePatch
{
    /// <summary>
    /// Dialog that collects the patch panel settings; CreatePatch reads them through the get
    /// methods once it has closed with OK.
    /// </summary>
    public class PatchForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox NameOfPanel_TextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox StartNumber_TextBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox Quantity_TextBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox Type_TextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton FrontRadio;
        private System.Windows.Forms.RadioButton RearRadio;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton FullRack_Radio;
        private System.Windows.Forms.RadioButton HalfRack_Radio;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox NumberOfUnits_TextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton mm_RBTN;
        private System.Windows.Forms.RadioButton inches_RBTN;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox DepthOfRack_TextBox;
        private System.Windows.Forms.Button Create_BTN;

        public PatchForm()
        {
            InitializeComponent();
            // Create starts disabled; SetButton enables it once every required input is given.
            Create_BTN.Enabled = false;

            MaximizeBox = false;
            MinimizeBox = false;
            // Millimetres is the default depth unit; the unit buttons sit together in panel2, and
            // SetButton does not look at them.
            mm_RBTN.Checked = true;
        }

        public string getPatchName()
        {
            return NameOfPanel_TextBox.Text;
        }

        /// <summary>
        /// KeyPress and MaxLength 2 keep typed text to 0 to 99; call only after Create was enabled.
        /// </summary>
        public int getStartNumber()
        {
            return Convert.ToInt32(StartNumber_TextBox.Text);
        }

        /// <summary>
        /// The number of ports, one block each; same rules as getStartNumber.
        /// </summary>
        public int getQuantity()
        {
            return Convert.ToInt32(Quantity_TextBox.Text);
        }

        /// <summary>
        /// The connector type as typed, for example RJ45.
        /// </summary>
        public string getType()
        {
            return Type_TextBox.Text;
        }

        /// <summary>
        /// Panel height in units; same rules as getStartNumber.
        /// </summary>
        public int getUnits()
        {
            return Convert.ToInt32(NumberOfUnits_TextBox.Text);
        }

        /// <summary>
        /// "F" for A-B, "R" for B-A; SetButton keeps Create disabled until one is checked.
        /// </summary>
        public string getDirection()
        {
            string directionOfConnectors = "";
            // Front and Rear are the only radio buttons placed directly on the form, so at most
            // one is checked; with neither, the result stays empty.
            if (FrontRadio.Checked) { directionOfConnectors = "F"; }
            if (RearRadio.Checked) { directionOfConnectors = "R"; }
            return directionOfConnectors;
        }

        /// <summary>
        /// 483 mm for 19-Inch, 254 mm for 10-Inch.
        /// </summary>
        public double getRackWidth()
        {
            double rackWidthmm = 0;
            // The width buttons share panel1, apart from the direction pair; with neither checked,
            // the width stays 0.
            if (FullRack_Radio.Checked) { rackWidthmm = 483; }
            if (HalfRack_Radio.Checked) { rackWidthmm = 254; }
            return rackWidthmm;
        }

        public string getDepthOfPanel()
        {
            // Empty depth gives "80" in both modes; inches appends a double quote.
            if (DepthOfRack_TextBox.Text.Equals("")) { return "80"; }
            // The depth box has no key filter and SetButton does not look at it, so its text comes
            // back as typed; 600 with inches checked gives 600".
            if (mm_RBTN.Checked) { return DepthOfRack_TextBox.Text; }
            return DepthOfRack_TextBox.Text + "\"";
        }

        private void SetButton()
        {
            // A true TryParse means the same text also passes Convert.ToInt32 in the getters. Name
            // and type only need to be non-empty; depth is left out, as getDepthOfPanel supplies
            // 80 when it is empty.
            Create_BTN.Enabled = NameOfPanel_TextBox.Text != "" && int.TryParse(StartNumber_TextBox.Text, out _) && int.TryParse(Quantity_TextBox.Text, out _) && Type_TextBox.Text != "" && int.TryParse(NumberOfUnits_TextBox.Text, out _) && (FrontRadio.Checked || RearRadio.Checked) && (FullRack_Radio.Checked || HalfRack_Radio.Checked);
        }

        /// <summary>
        /// AddTextBox and AddRadio wire this handler to every text box and radio button.
        /// </summary>
        private void Input_Changed(object sender, EventArgs e)
        {
            SetButton();
        }

        private void Number_TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters pass so that Backspace and similar keys still work; any other
            // non-digit is dropped before it reaches the box.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void NameOfPanel_TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // With MaxLength 5, a name such as PP.01 is as long as it can get.
            if (!char.IsControl(e.KeyChar) && e.KeyChar != '.' && !char.IsLetter(e.KeyChar)
                     && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void Create_BTN_Click(object sender, EventArgs e)
        {
            // A DialogResult other than None closes a form shown with ShowDialog, so no Close call
            // is needed.
            DialogResult = DialogResult.OK; //IF THE DIALOGRESULT IS OK; THEN THE ALGORITHM IS TO RUN
        }

        private TextBox AddTextBox(string name, int x, int y, int width, int maxLength)
        {
            TextBox box = new TextBox();
            box.Name = name;
            box.Location = new System.Drawing.Point(x, y);
            box.Size = new System.Drawing.Size(width, 20);
            // 0 keeps the TextBox default limit; the type and depth boxes use that.
            if (maxLength > 0) box.MaxLength = maxLength;
            box.TextChanged += new System.EventHandler(this.Input_Changed);
            Controls.Add(box);
            return box;
        }

        private Label AddLabel(string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(x, y);
            label.Text = text;
            Controls.Add(label);
            return label;
        }

        private RadioButton AddRadio(Control parent, string name, string text, int x, int y)
        {
            RadioButton radio = new RadioButton();
            radio.AutoSize = true;
            radio.Name = name;
            radio.Text = text;
            radio.Location = new System.Drawing.Point(x, y);
            // CheckedChanged fires for the button turned off as well as the one turned on, so one
            // switch runs SetButton twice.
            radio.CheckedChanged += new System.EventHandler(this.Input_Changed);
            // The parent sets the group: radio buttons in one container exclude each other.
            parent.Controls.Add(radio);
            return radio;
        }

        /// <summary>
        /// The helpers wire every box and radio button to Input_Changed; KeyPress filters are added
        /// only to the name box and the three number boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.label1 = AddLabel("Name of Panel", 12, 13);
            this.NameOfPanel_TextBox = AddTextBox("NameOfPanel_TextBox", 110, 10, 100, 5);
            this.NameOfPanel_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NameOfPanel_TextBox_KeyPress);
            this.label2 = AddLabel("Start Number", 12, 38);
            this.StartNumber_TextBox = AddTextBox("StartNumber_TextBox", 110, 35, 100, 2);
            this.StartNumber_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Number_TextBox_KeyPress);
            this.label9 = AddLabel("Quantity", 12, 63);
            this.Quantity_TextBox = AddTextBox("Quantity_TextBox", 110, 60, 100, 2);
            this.Quantity_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Number_TextBox_KeyPress);
            this.label10 = AddLabel("Type", 12, 88);
            this.Type_TextBox = AddTextBox("Type_TextBox", 110, 85, 100, 0);
            this.label4 = AddLabel("Direction of Patch Panel", 12, 113);
            this.FrontRadio = AddRadio(this, "FrontRadio", "A-B", 15, 130);
            this.RearRadio = AddRadio(this, "RearRadio", "B-A", 150, 130);
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.Location = new System.Drawing.Point(10, 153);
            this.panel1.Size = new System.Drawing.Size(208, 23);
            this.FullRack_Radio = AddRadio(panel1, "FullRack_Radio", "19-Inch", 6, 3);
            this.HalfRack_Radio = AddRadio(panel1, "HalfRack_Radio", "10-Inch", 144, 3);
            this.Controls.Add(this.panel1);
            this.label6 = AddLabel("Size of Patch:", 12, 182);
            this.NumberOfUnits_TextBox = AddTextBox("NumberOfUnits_TextBox", 110, 179, 33, 2);
            this.NumberOfUnits_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Number_TextBox_KeyPress);
            this.label7 = AddLabel("Unit(s)", 150, 182);
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel2.Location = new System.Drawing.Point(10, 204);
            this.panel2.Size = new System.Drawing.Size(189, 27);
            this.mm_RBTN = AddRadio(panel2, "mm_RBTN", "mm", 4, 4);
            this.inches_RBTN = AddRadio(panel2, "inches_RBTN", "inches", 104, 4);
            this.Controls.Add(this.panel2);
            this.label11 = AddLabel("Depth of panel", 12, 240);
            this.DepthOfRack_TextBox = AddTextBox("DepthOfRack_TextBox", 110, 237, 100, 0);
            this.Create_BTN = new System.Windows.Forms.Button();
            this.Create_BTN.Name = "Create_BTN";
            this.Create_BTN.Location = new System.Drawing.Point(110, 270);
            this.Create_BTN.Size = new System.Drawing.Size(104, 39);
            this.Create_BTN.Text = "Create";
            this.Create_BTN.UseVisualStyleBackColor = true;
            this.Create_BTN.Click += new System.EventHandler(this.Create_BTN_Click);
            this.Controls.Add(this.Create_BTN);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(230, 320);
            this.Name = "PatchForm";
            this.Text = "CreatePatch";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
