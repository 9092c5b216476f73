/*
 * A WinForms dialog that collects settings for a terminal panel: a name, start number, unit count,
 * direction, rack width, depth, and an ordered list of connector names. The connectors are picked
 * from a fixed library or typed in. Every input change calls SetButton, which enables Create only
 * when all required fields are valid, and often CheckRemoveBTN, which enables Remove only while a
 * selected entry is highlighted. Create sets DialogResult to OK; the caller then reads the values
 * through the public get methods, which parse the text boxes at that moment.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace CreateTerm
{
    public class CreateTermForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox AllConn_Listbox;
        private System.Windows.Forms.ListBox SelectedConn_Listbox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox NameOfPanel_TextBox;
        private System.Windows.Forms.Button Create_BTN;
        private System.Windows.Forms.Button Add_btn;
        private System.Windows.Forms.Button Remove_btn;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton RearRadio;
        private System.Windows.Forms.RadioButton FrontRadio;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox NumberOfUnits_TextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox StartNumber_TextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.RadioButton FullRack_Radio;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton HalfRack_Radio;
        /// <summary>
        /// Filled before InitializeComponent and bound as AllConn_Listbox's DataSource, so its
        /// order is the order shown in the box.
        /// </summary>
        private List<string> ConnectorList = new List<string>(); //This List holds the entire connector library
        /// <summary>
        /// Filled only by getListOfSelectedConns from SelectedConn_Listbox's items; the list box,
        /// not this list, holds the working selection.
        /// </summary>
        private List<string> SelectedConn_List = new List<string>(); //This List holds all Selected cns
        private int i = 1; //represents the SteckplaetzeDim
        private TextBox customConnector_Textbox;
        private Button addCustom_BTN;
        private RadioButton inches_RBTN;
        private RadioButton mm_RBTN;
        private Panel panel2;
        private TextBox DepthOfRack_TextBox;
        private Label label11;
        private System.ComponentModel.IContainer components = null;

        public CreateTermForm()
        {
            // The library must be filled before it is bound below; the binding itself waits until
            // InitializeComponent has created the list box.
            setConnectorList();
            InitializeComponent();
            // No input is valid yet, so these buttons start disabled; the change handlers enable
            // them as fields are filled.
            Create_BTN.Enabled = false;
            Remove_btn.Enabled = false;
            addCustom_BTN.Enabled = false;
            customConnector_Textbox.Text = "";

            MaximizeBox = false;
            MinimizeBox = false;
            // Millimetres is the default depth unit, so getDepthOfPanel returns the plain number
            // unless inches is chosen.
            mm_RBTN.Checked = true;
            // Each pass binds the same list, so the box ends up showing every entry of
            // ConnectorList.
            for (int i = 0; i < ConnectorList.Count(); i++)
            {
                AllConn_Listbox.DataSource = ConnectorList;
            }
        }

        private void label3_Click(object sender, EventArgs e)
        {
        }

        private void NameOfPanel_TextBox_TextChanged(object sender, EventArgs e)
        {
            SetButton();
        }

        public string getPatchName()
        {
            return NameOfPanel_TextBox.Text; //GET THE TEXT OF NAME FROM USER INPUT
        }

        /// <summary>
        /// KeyPress and MaxLength 2 keep typed text to 0 to 99. Text that is not a whole number
        /// makes Convert.ToInt32 throw, so call this only after Create was enabled.
        /// </summary>
        public int getStartNumber()
        {
            return Convert.ToInt32(StartNumber_TextBox.Text); //THIS IS THE START NUMBER
        }

        /// <summary>
        /// Closes Form.ActiveForm, whichever form of the application has focus at that moment,
        /// rather than a stored reference to this dialog.
        /// </summary>
        private void CreateBTN(object sender, EventArgs e)
        {
            Form.ActiveForm.Close();
        }

        private void setConnectorList()
        {
            ConnectorList.Add("Empty");//0
            ConnectorList.Add("BNC");  //1
            ConnectorList.Add("HDMI"); //2
            ConnectorList.Add("RCA"); //3
            ConnectorList.Add("DVI"); //4
            ConnectorList.Add("VGA"); //5
            ConnectorList.Add("DP"); //6
            ConnectorList.Add("miniDP"); //7
            ConnectorList.Add("ETHCON"); //8
            ConnectorList.Add("PCON IN"); //9
            ConnectorList.Add("PCON OUT"); //10
            ConnectorList.Add("SpeakON"); //11
            ConnectorList.Add("X3M");  //12
            ConnectorList.Add("X3F"); //13
            ConnectorList.Add("X4M"); //14
            ConnectorList.Add("X4F"); //15
            ConnectorList.Add("X5M"); //16
            ConnectorList.Add("X5F"); //17
            ConnectorList.Add("X6M"); //18
            ConnectorList.Add("X6F"); //19
            ConnectorList.Add("X7M"); //20
            ConnectorList.Add("X7F"); //21
            ConnectorList.Add("TRIAX-F"); //22
            ConnectorList.Add("TRIAX-M"); //23
            ConnectorList.Add("Hybrid"); //24
            ConnectorList.Add("JACK 6.3"); //25
            ConnectorList.Add("JACK 3.5"); //26
            ConnectorList.Add("JACK 2.5"); //27
            ConnectorList.Add("SC"); //28
            ConnectorList.Add("LC-LC"); //29
            ConnectorList.Add("LC"); //30
            ConnectorList.Add("FC"); //31
            ConnectorList.Add("USB"); //32
            ConnectorList.Add("FW400"); //33
            ConnectorList.Add("FW800"); //34       //SETZT DIE ELEMENTE IN DIE CONNECTORLIST
            ConnectorList.Add("DMX"); //35
            ConnectorList.Add("PWR"); //36 NKL
            ConnectorList.Add("RJ45"); //37
            ConnectorList.Add("Schuko"); //38
            ConnectorList.Add("PWR"); //39
            ConnectorList.Add("IEC"); //40
        }

        private void PurgeList() //EMPTIES THE CONNECTOR LIST
        {
            while (ConnectorList.Count() > 0)
                ConnectorList.RemoveAt(0);
        }

        private void Add_btn_Click(object sender, EventArgs e)
        {
            // Adds the highlighted library entry by value, so one connector can appear several
            // times and the list keeps the order of clicks.
            SelectedConn_Listbox.Items.Add(AllConn_Listbox.SelectedItem);
            i++;
            // Both button states are recomputed because the number of selected connectors just
            // changed.
            CheckRemoveBTN();
            SetButton();
        }
        //selektierte Anschlussart kommt in die SelectedConn_Listbox.
        private void Remove_btn_Click(object sender, EventArgs e)
        {
            // Needs a highlighted entry; CheckRemoveBTN disables Remove while SelectedIndex is -1,
            // where RemoveAt would throw ArgumentOutOfRangeException.
            SelectedConn_Listbox.Items.RemoveAt(SelectedConn_Listbox.SelectedIndex);
            i--;
            // Removing the last entry drops the count to 0, so SetButton disables Create again.
            SetButton();
            CheckRemoveBTN();
        }

        public int getUnits() //number of Units is how many panels
        {
            // Like getStartNumber, this relies on SetButton having confirmed the text parses;
            // MaxLength 2 and the KeyPress filter keep typed values within 0 to 99.
            return Convert.ToInt32(NumberOfUnits_TextBox.Text);
        }

        public string getDirection() //get the direction of panel
        {
            // Stays empty when neither radio is checked; FrontRadio and RearRadio share the form
            // as container, so at most one is checked.
            string directionOfConnectors = "";
            if (FrontRadio.Checked) { directionOfConnectors = "F"; }
            if (RearRadio.Checked) { directionOfConnectors = "R"; }

            return directionOfConnectors; //Direction of the Connectors as a String
        }

        public List<string> getListOfSelectedConns() //returns a Stringlist of selected connectors
        {
            // Appends to the field list, which nothing here clears, so a second call returns every
            // connector twice; call it once after the dialog closes.
            foreach (String item in SelectedConn_Listbox.Items)
            {
                SelectedConn_List.Add(item);
            }
            return SelectedConn_List;
        }

        private void Create_BTN_Click(object sender, EventArgs e)
        {
            // For a form shown with ShowDialog, setting DialogResult also closes it and hands OK
            // back to the caller.
            DialogResult = DialogResult.OK; //IF THE DIALOGRESULT IS OK; THEN THE ALGORITHM IS TO RUN
        }

        private void NumberOfUnits_TextBox_TextChanged(object sender, EventArgs e)
        {
            SetButton();
            CheckRemoveBTN();
        }

        private void StartNumber_TextBox_TextChanged(object sender, EventArgs e)
        {
            SetButton();
            CheckRemoveBTN();
        }

        private void AllConn_Listbox_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckRemoveBTN();
        }

        private void SetButton()
        {
            // Example: name "P1", start "1", units "2", A-B checked, one connector and 19-Inch
            // checked enables Create; clearing the name or removing the last connector disables
            // it. TryParse checks only the format, so units "0" still passes.
            Create_BTN.Enabled = NameOfPanel_TextBox.Text != "" && int.TryParse(StartNumber_TextBox.Text, out _) && int.TryParse(NumberOfUnits_TextBox.Text, out _) && (FrontRadio.Checked || RearRadio.Checked) && SelectedConn_Listbox.Items.Count != 0 && (FullRack_Radio.Checked || HalfRack_Radio.Checked);
        }

        private void StartNumber_TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace pass so editing works, and every other
            // non-digit is swallowed; Ctrl+V also passes as a control character, so SetButton's
            // TryParse is the final check.
            if (!char.IsControl(e.KeyChar)
                && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void NumberOfUnits_TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter as the start number box; with MaxLength 2 the typed count stays within 0
            // to 99.
            if (!char.IsControl(e.KeyChar)
                && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        public string getDepthOfPanel()
        {
            // Worked cases: mm with "120" gives "120"; inches with "12" gives 12 followed by a
            // double quote; an empty box gives "80" in either unit, without the quote mark. The
            // depth box has no KeyPress filter, so any text is returned as typed.
            if (mm_RBTN.Checked)
            {
                if (DepthOfRack_TextBox.Text.Equals(""))
                { return "80"; }
                return DepthOfRack_TextBox.Text;
            }
            if (DepthOfRack_TextBox.Text.Equals("")) { return "80"; }
            return DepthOfRack_TextBox.Text + "\"";
        }

        private void FrontRadio_CheckedChanged(object sender, EventArgs e)
        {
            SetButton();
            CheckRemoveBTN();
        }

        private void RearRadio_CheckedChanged(object sender, EventArgs e)
        {
            SetButton();
            CheckRemoveBTN();
        }

        private void CheckRemoveBTN()
        {
            // Enabled only when the box has entries and one is highlighted, which is the
            // precondition of Remove_btn_Click.
            Remove_btn.Enabled = SelectedConn_Listbox.Items.Count != 0 && (SelectedConn_Listbox.SelectedIndex != -1);
        }

        private void SelectedConn_Listbox_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckRemoveBTN();
        }

        private void CreateTermForm_MouseClick(object sender, MouseEventArgs e)
        {
            CheckRemoveBTN();
        }

        private void CreateTermForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void FullRack_Radio_CheckedChanged(object sender, EventArgs e)
        {
            SetButton();
        }

        private void HalfRack_Radio_CheckedChanged(object sender, EventArgs e)
        {
            SetButton();
        }

        public double getRackWidth()
        {
            double rackWidthmm = 0;
            // Values are millimetres: 483 for 19-inch and 254 for 10-inch (10 × 25.4). Both radios
            // sit in panel1, so at most one is checked. With neither checked the result is 0, but
            // SetButton keeps Create disabled in that case.
            if (FullRack_Radio.Checked) { rackWidthmm = 483; }
            if (HalfRack_Radio.Checked) { rackWidthmm = 254; } //10 Inch -> mm Conversion
            return rackWidthmm;
        }

        private void NameOfPanel_TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allows letters, digits, '.' and control keys; with MaxLength 5, a name like "A1.2"
            // fits, while "P-01" cannot be typed because '-' is swallowed.
            if (!char.IsControl(e.KeyChar) && e.KeyChar != '.' && !char.IsLetter(e.KeyChar)
                     && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void addCustom_BTN_Click(object sender, EventArgs e)
        {
            // Custom text is added exactly as typed; spaces and duplicates are kept, and SetButton
            // may now enable Create.
            SelectedConn_Listbox.Items.Add(customConnector_Textbox.Text);
            SetButton();
        }
        private void checkIfCustomIsEmpty()
        {
            // Only the empty string disables the button; text made of spaces still enables it.
            addCustom_BTN.Enabled = customConnector_Textbox.Text != "";
        }
        private void customConnector_Textbox_TextChanged(object sender, EventArgs e)
        {
            checkIfCustomIsEmpty();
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
            this.AllConn_Listbox = new System.Windows.Forms.ListBox();
            this.SelectedConn_Listbox = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.NameOfPanel_TextBox = new System.Windows.Forms.TextBox();
            this.Create_BTN = new System.Windows.Forms.Button();
            this.Add_btn = new System.Windows.Forms.Button();
            this.Remove_btn = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.RearRadio = new System.Windows.Forms.RadioButton();
            this.FrontRadio = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.NumberOfUnits_TextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.StartNumber_TextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.FullRack_Radio = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.HalfRack_Radio = new System.Windows.Forms.RadioButton();
            this.customConnector_Textbox = new System.Windows.Forms.TextBox();
            this.addCustom_BTN = new System.Windows.Forms.Button();
            this.inches_RBTN = new System.Windows.Forms.RadioButton();
            this.mm_RBTN = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.DepthOfRack_TextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // AllConn_Listbox
            // 
            this.AllConn_Listbox.FormattingEnabled = true;
            this.AllConn_Listbox.Location = new System.Drawing.Point(12, 12);
            this.AllConn_Listbox.Name = "AllConn_Listbox";
            this.AllConn_Listbox.Size = new System.Drawing.Size(208, 355);
            this.AllConn_Listbox.TabIndex = 0;
            this.AllConn_Listbox.SelectedIndexChanged += new System.EventHandler(this.AllConn_Listbox_SelectedIndexChanged);
            // 
            // SelectedConn_Listbox
            // 
            this.SelectedConn_Listbox.FormattingEnabled = true;
            this.SelectedConn_Listbox.Location = new System.Drawing.Point(226, 212);
            this.SelectedConn_Listbox.Name = "SelectedConn_Listbox";
            this.SelectedConn_Listbox.Size = new System.Drawing.Size(194, 199);
            this.SelectedConn_Listbox.TabIndex = 1;
            this.SelectedConn_Listbox.SelectedIndexChanged += new System.EventHandler(this.SelectedConn_Listbox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(227, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Name of Panel";
            // 
            // NameOfPanel_TextBox
            // 
            this.NameOfPanel_TextBox.Location = new System.Drawing.Point(310, 10);
            this.NameOfPanel_TextBox.MaxLength = 5;
            this.NameOfPanel_TextBox.Name = "NameOfPanel_TextBox";
            this.NameOfPanel_TextBox.Size = new System.Drawing.Size(100, 20);
            this.NameOfPanel_TextBox.TabIndex = 5;
            this.NameOfPanel_TextBox.TextChanged += new System.EventHandler(this.NameOfPanel_TextBox_TextChanged);
            this.NameOfPanel_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NameOfPanel_TextBox_KeyPress);
            // 
            // Create_BTN
            // 
            this.Create_BTN.Location = new System.Drawing.Point(316, 417);
            this.Create_BTN.Name = "Create_BTN";
            this.Create_BTN.Size = new System.Drawing.Size(104, 39);
            this.Create_BTN.TabIndex = 8;
            this.Create_BTN.Text = "Create";
            this.Create_BTN.UseVisualStyleBackColor = true;
            this.Create_BTN.Click += new System.EventHandler(this.Create_BTN_Click);
            // 
            // Add_btn
            // 
            this.Add_btn.Location = new System.Drawing.Point(12, 417);
            this.Add_btn.Name = "Add_btn";
            this.Add_btn.Size = new System.Drawing.Size(104, 39);
            this.Add_btn.TabIndex = 9;
            this.Add_btn.Text = "Add";
            this.Add_btn.UseVisualStyleBackColor = true;
            this.Add_btn.Click += new System.EventHandler(this.Add_btn_Click);
            // 
            // Remove_btn
            // 
            this.Remove_btn.Location = new System.Drawing.Point(145, 417);
            this.Remove_btn.Name = "Remove_btn";
            this.Remove_btn.Size = new System.Drawing.Size(129, 39);
            this.Remove_btn.TabIndex = 10;
            this.Remove_btn.Text = "Remove";
            this.Remove_btn.UseVisualStyleBackColor = true;
            this.Remove_btn.Click += new System.EventHandler(this.Remove_btn_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(259, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(118, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "Direction of Term Panel";
            // 
            // RearRadio
            // 
            this.RearRadio.AutoSize = true;
            this.RearRadio.Location = new System.Drawing.Point(370, 89);
            this.RearRadio.Name = "RearRadio";
            this.RearRadio.Size = new System.Drawing.Size(42, 17);
            this.RearRadio.TabIndex = 12;
            this.RearRadio.TabStop = true;
            this.RearRadio.Text = "B-A";
            this.RearRadio.UseVisualStyleBackColor = true;
            this.RearRadio.CheckedChanged += new System.EventHandler(this.RearRadio_CheckedChanged);
            // 
            // FrontRadio
            // 
            this.FrontRadio.AutoSize = true;
            this.FrontRadio.Location = new System.Drawing.Point(232, 89);
            this.FrontRadio.Name = "FrontRadio";
            this.FrontRadio.Size = new System.Drawing.Size(42, 17);
            this.FrontRadio.TabIndex = 11;
            this.FrontRadio.TabStop = true;
            this.FrontRadio.Text = "A-B";
            this.FrontRadio.UseVisualStyleBackColor = true;
            this.FrontRadio.CheckedChanged += new System.EventHandler(this.FrontRadio_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(382, 141);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(37, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "Unit(s)";
            // 
            // NumberOfUnits_TextBox
            // 
            this.NumberOfUnits_TextBox.Location = new System.Drawing.Point(343, 138);
            this.NumberOfUnits_TextBox.MaxLength = 2;
            this.NumberOfUnits_TextBox.Name = "NumberOfUnits_TextBox";
            this.NumberOfUnits_TextBox.Size = new System.Drawing.Size(33, 20);
            this.NumberOfUnits_TextBox.TabIndex = 16;
            this.NumberOfUnits_TextBox.TextChanged += new System.EventHandler(this.NumberOfUnits_TextBox_TextChanged);
            this.NumberOfUnits_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumberOfUnits_TextBox_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(227, 141);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Size of Patch:\r\n";
            // 
            // StartNumber_TextBox
            // 
            this.StartNumber_TextBox.Location = new System.Drawing.Point(310, 35);
            this.StartNumber_TextBox.MaxLength = 2;
            this.StartNumber_TextBox.Name = "StartNumber_TextBox";
            this.StartNumber_TextBox.Size = new System.Drawing.Size(100, 20);
            this.StartNumber_TextBox.TabIndex = 19;
            this.StartNumber_TextBox.TextChanged += new System.EventHandler(this.StartNumber_TextBox_TextChanged);
            this.StartNumber_TextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.StartNumber_TextBox_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(227, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "Start Number";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(280, 466);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(140, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "support@toolvendor.example";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 466);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(23, 13);
            this.label5.TabIndex = 21;
            this.label5.Text = "B.1";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(88, 466);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(121, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "www.toolvendor.example";
            // 
            // FullRack_Radio
            // 
            this.FullRack_Radio.AutoSize = true;
            this.FullRack_Radio.Location = new System.Drawing.Point(6, 3);
            this.FullRack_Radio.Name = "FullRack_Radio";
            this.FullRack_Radio.Size = new System.Drawing.Size(61, 17);
            this.FullRack_Radio.TabIndex = 18;
            this.FullRack_Radio.TabStop = true;
            this.FullRack_Radio.Text = "19-Inch";
            this.FullRack_Radio.UseVisualStyleBackColor = true;
            this.FullRack_Radio.CheckedChanged += new System.EventHandler(this.FullRack_Radio_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.HalfRack_Radio);
            this.panel1.Controls.Add(this.FullRack_Radio);
            this.panel1.Location = new System.Drawing.Point(226, 112);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(208, 23);
            this.panel1.TabIndex = 23;
            // 
            // HalfRack_Radio
            // 
            this.HalfRack_Radio.AutoSize = true;
            this.HalfRack_Radio.Location = new System.Drawing.Point(144, 3);
            this.HalfRack_Radio.Name = "HalfRack_Radio";
            this.HalfRack_Radio.Size = new System.Drawing.Size(61, 17);
            this.HalfRack_Radio.TabIndex = 19;
            this.HalfRack_Radio.TabStop = true;
            this.HalfRack_Radio.Text = "10-Inch";
            this.HalfRack_Radio.UseVisualStyleBackColor = true;
            this.HalfRack_Radio.CheckedChanged += new System.EventHandler(this.HalfRack_Radio_CheckedChanged);
            // 
            // customConnector_Textbox
            // 
            this.customConnector_Textbox.Location = new System.Drawing.Point(12, 391);
            this.customConnector_Textbox.Name = "customConnector_Textbox";
            this.customConnector_Textbox.Size = new System.Drawing.Size(104, 20);
            this.customConnector_Textbox.TabIndex = 24;
            this.customConnector_Textbox.TextChanged += new System.EventHandler(this.customConnector_Textbox_TextChanged);
            // 
            // addCustom_BTN
            // 
            this.addCustom_BTN.Location = new System.Drawing.Point(145, 391);
            this.addCustom_BTN.Name = "addCustom_BTN";
            this.addCustom_BTN.Size = new System.Drawing.Size(75, 23);
            this.addCustom_BTN.TabIndex = 25;
            this.addCustom_BTN.Text = "Add Custom";
            this.addCustom_BTN.UseVisualStyleBackColor = true;
            this.addCustom_BTN.Click += new System.EventHandler(this.addCustom_BTN_Click);
            // 
            // inches_RBTN
            // 
            this.inches_RBTN.AutoSize = true;
            this.inches_RBTN.Location = new System.Drawing.Point(89, 4);
            this.inches_RBTN.Name = "inches_RBTN";
            this.inches_RBTN.Size = new System.Drawing.Size(56, 17);
            this.inches_RBTN.TabIndex = 1;
            this.inches_RBTN.TabStop = true;
            this.inches_RBTN.Text = "inches";
            this.inches_RBTN.UseVisualStyleBackColor = true;
            // 
            // mm_RBTN
            // 
            this.mm_RBTN.AutoSize = true;
            this.mm_RBTN.Location = new System.Drawing.Point(4, 4);
            this.mm_RBTN.Name = "mm_RBTN";
            this.mm_RBTN.Size = new System.Drawing.Size(41, 17);
            this.mm_RBTN.TabIndex = 0;
            this.mm_RBTN.TabStop = true;
            this.mm_RBTN.Text = "mm";
            this.mm_RBTN.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.inches_RBTN);
            this.panel2.Controls.Add(this.mm_RBTN);
            this.panel2.Location = new System.Drawing.Point(227, 160);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(189, 27);
            this.panel2.TabIndex = 28;
            // 
            // DepthOfRack_TextBox
            // 
            this.DepthOfRack_TextBox.Location = new System.Drawing.Point(316, 187);
            this.DepthOfRack_TextBox.Name = "DepthOfRack_TextBox";
            this.DepthOfRack_TextBox.Size = new System.Drawing.Size(100, 20);
            this.DepthOfRack_TextBox.TabIndex = 27;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(224, 190);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(77, 13);
            this.label11.TabIndex = 26;
            this.label11.Text = "Depth of panel";
            // 
            // CreateTermForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 485);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.DepthOfRack_TextBox);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.addCustom_BTN);
            this.Controls.Add(this.customConnector_Textbox);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.StartNumber_TextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.NumberOfUnits_TextBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.RearRadio);
            this.Controls.Add(this.FrontRadio);
            this.Controls.Add(this.Remove_btn);
            this.Controls.Add(this.Add_btn);
            this.Controls.Add(this.Create_BTN);
            this.Controls.Add(this.NameOfPanel_TextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SelectedConn_Listbox);
            this.Controls.Add(this.AllConn_Listbox);
            this.Name = "CreateTermForm";
            this.Text = "CreateTerm Toolvendor®";
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.CreateTermForm_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.CreateTermForm_MouseDoubleClick);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
