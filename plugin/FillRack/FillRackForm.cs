using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using app = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System.IO;
using System.Security.Cryptography;
using System.Management;
using System.Collections;
using Microsoft.Win32;
using System.Data.SQLite;
using System.Net.Sockets;
using Error = CreateTerm.ErrorInformation;
using EnterSerial = ChangeFilters.EnterSerial;
using System.Net;

namespace FillRack
{

    //This class creates the Fillrack form
    public class FillRackForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListBox ListOfRacks_Listbox;
        private System.Windows.Forms.CheckBox FrontOfRack;
        private System.Windows.Forms.CheckBox SideOfRack;
        private System.Windows.Forms.CheckBox RearOfRack;
        private System.Windows.Forms.TextBox StartUnit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button Add;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;

        //this list contains all the racknames in the drawing
        List<string> RackList = new List<string>();

        private System.ComponentModel.IContainer components = null;

        public FillRackForm()
        {
          

            getListOfRacks();

      
            InitializeComponent();

            //define the initial state for the add button
            Add.Enabled = false;

            //define the initial state for the checkboxes
            SideOfRack.Enabled = false;


            //this creates the list of racknames
            List<string> names = RackList.Distinct().ToList();
            //order alphabtically
            names.Sort();
            for (int j = 0; j < names.Count(); j++)
            {
                //add the racknames to the list in the form
                this.ListOfRacks_Listbox.DataSource = names;
            }
        }

        //when this function is called the selected item in the listbox is returned
        //it's the selected rack
        public string getSelectedRack()
        {
            //see wich rack was selected
            string selectedItem = ListOfRacks_Listbox.SelectedItem.ToString();

            

            //return the name of the Rack
            return selectedItem;
        }

        //return the entered Startunit by the user
        public int getSelectedUnit()
        {
            int startUnit = System.Convert.ToInt32(StartUnit.Text);

            

            return startUnit;
        }


        //not used but sometimes usefull to create something for this event
        private void ListOfRack_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        //get a list of the blocks in the drawing contains the racknames
        private void getListOfRacks()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            HostApplicationServices appss = HostApplicationServices.Current;

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                 
                BlockTable bt;
                // block table done top store the blocks

                bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                            
                foreach (ObjectId btrId in bt)
                {
                    //make sure all items in every block table record are checked
                    BlockTableRecord btr = trans.GetObject(btrId, OpenMode.ForRead) as BlockTableRecord;

                    foreach (ObjectId entId in btr)
                    {
                        //check all the objects if they are blocks
                        //store the block in ment
                        DBObject ment = trans.GetObject(entId, OpenMode.ForRead);
                        if (ment is BlockReference)
                        {
                            try
                            {
                                //store all the attibutes from the block in btref
                                BlockReference btref = (BlockReference)ment;

                                ObjectId idBtr = btref.ObjectId;
                                //store the attributes of a block in attColl
                                Autodesk.AutoCAD.DatabaseServices.AttributeCollection attColl = btref.AttributeCollection;

                                //read all the attributes from the attColl
                                foreach (ObjectId objId in attColl)
                                {
                                    AttributeReference attRef =
                                         (AttributeReference)trans.GetObject(objId, OpenMode.ForRead);
                                    //store all the Racknames in the List
                                    if (attRef.Tag.Equals("RACKNAME") || attRef.Tag.Equals("FRAMENAME"))
                                    {
                                        RackList.Add(attRef.TextString);
                                    }

                                }
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception)
                            {

                            }
                        }
                    }
                }
                trans.Commit();

            }//end using (Transaction trans = db.TransactionManager.StartTransaction())
        }// end getListOfRacks()


        //close the form when user click on add and return that the user made a selection
        private void Add_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        //set the state of the add button
        private void SetButton()
        {
            Add.Enabled = !StartUnit.Text.Equals("") && (FrontOfRack.Checked || RearOfRack.Checked);
        }

        //set the front button
        private void SetButtonFront()
        {
            FrontOfRack.Enabled = !RearOfRack.Checked;
            SetButton();
        }

        //set the rear button
        private void SetButtonRear()
        {
            RearOfRack.Enabled = !FrontOfRack.Checked;
            SetButton();
        }

        //set the state of the side button
        private void SetButtonSide()
        {
            if (!FrontOfRack.Checked && !RearOfRack.Checked)
            {
                SideOfRack.Checked = false;
            }
            
            SideOfRack.Enabled = FrontOfRack.Checked || RearOfRack.Checked;
        }

        //set buttons if a radio button is changed
        private void FrontOfRack_CheckedChanged(object sender, EventArgs e)
        {
            SetButtonRear();
            SetButtonSide();
        }

        //return which box is checked
        //you cannot use multiple boxes at the same time
        public List<string> getChecked()
        {
            List<string> back = new List<string>();

            if(FrontOfRack.Checked)
                back.Add("F");
            if(SideOfRack.Checked)
                back.Add("S");
            if(RearOfRack.Checked)
                back.Add("R");
            
            return back;
        }

        //set the the state of the add button when textfield is changed
        private void StartUnit_TextChanged(object sender, EventArgs e)
        {
            SetButton();
        }

        //store the first day of use if it is not stored yet
        private void checkDate()
        {
            //get the current path to the file which contains the date
            string path = "C:\\Users\\Public\\SharedLibrary\\second.dbt";

            //if file does not exist
            if (!File.Exists(path))
            {
                //create the file in the above path
                FileStream fs = new FileStream("C:\\Users\\Public\\SharedLibrary\\second.dbt", FileMode.OpenOrCreate, FileAccess.Write);

                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();

                DES.Key = System.Text.Encoding.ASCII.GetBytes("PLACEHLD");
                DES.IV = System.Text.Encoding.ASCII.GetBytes("PLACEHLD");

                CryptoStream cs = new CryptoStream(fs, DES.CreateEncryptor(), CryptoStreamMode.Write);
                Byte[] data = System.Text.Encoding.ASCII.GetBytes(DateTime.Now.DayOfYear.ToString());

                cs.Write(data, 0, data.Length);
                cs.Close();
                fs.Close();

                //hide the file
                File.SetAttributes("C:\\Users\\Public\\SharedLibrary\\second.dbt", FileAttributes.Hidden);
            }




        }

        //get the serial number of the SSD
        private String getSerialNumber()
        {
            //declare vars
            String SerialNumber = "";

            String ModelNumber = "";

            ArrayList drive = new ArrayList();
               
            ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
            
            //Loop throw all the drives in the system
            foreach (ManagementObject wmi_hd in query.Get())
            {

                //create a new hdd object an store the properties
                HardDrive hd = new HardDrive();
                 
                hd.Model = wmi_hd["Model"].ToString();
                hd.Type = wmi_hd["InterfaceType"].ToString();
                drive.Add(hd);
             }

            query = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
            foreach (ManagementObject wmi_hd in query.Get())
            {
                
                HardDrive hd = (HardDrive)drive[0];
                
                //get the serial number
                if (wmi_hd["SerialNumber"] == null)
                    hd.SerialNo = "None";
                else
                    hd.SerialNo = wmi_hd["SerialNumber"].ToString();

                SerialNumber = ChangeSerialCode(hd.SerialNo);

                break;
            }
            return SerialNumber;
        }

        //if the created folder does not exist yet create it
        private void CheckFolderExist(string Path)
        {
            //check if the folder exists
            if (!Directory.Exists(Path))
            {
                //if it does not exist create it
                DirectoryInfo di = Directory.CreateDirectory(Path);

                //hide the folder
                di.Attributes = FileAttributes.Directory | FileAttributes.Hidden;
            }
        }

        //if the file with the serialnumber does not exist create it
        private string CheckLicenseFileExist(string Path, string SerialNumberFromClient)
        {
            //Check if the license file already exist
            if (!File.Exists(Path))
            {
                //if the file does not exist we need to create it
                EnterSerial ES = new EnterSerial();
                //enter the serialnumber
                ES.ShowDialog();
                SerialNumberFromClient = ES.getEnteredSerial();

                //create a file stream to create a file
                FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Write);

                //crypting the file
                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();

                DES.Key = System.Text.Encoding.ASCII.GetBytes("PLACEHLD");
                DES.IV = System.Text.Encoding.ASCII.GetBytes("PLACEHLD");

                CryptoStream cs = new CryptoStream(fs, DES.CreateEncryptor(), CryptoStreamMode.Write);
                Byte[] data = System.Text.Encoding.ASCII.GetBytes(SerialNumberFromClient);

                cs.Write(data, 0, data.Length);
                cs.Close();
                fs.Close();
                //make the file hidden
                File.SetAttributes(Path, FileAttributes.Hidden);

                RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software", true);
                rk.CreateSubKey("BELDAVIO");

                rk = rk.OpenSubKey("BELDAVIO", true);

                rk.CreateSubKey("1.0");
                rk = rk.OpenSubKey("1.0", true);

                rk.SetValue("Temporary", data);

            }

            return SerialNumberFromClient;
        }


        //create a file with the serial number
        private string CreateLicenseFileExist(string Path, string SerialNumberFromClient)
        {
            //Check if the license file already exist
            if (!File.Exists(Path))
            {
                //create a file stream to create a file
                FileStream fs = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Write);

                //crypting the file
                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();

                DES.Key = System.Text.Encoding.ASCII.GetBytes("PLACEHLD");
                DES.IV = System.Text.Encoding.ASCII.GetBytes("PLACEHLD");

                CryptoStream cs = new CryptoStream(fs, DES.CreateEncryptor(), CryptoStreamMode.Write);
                Byte[] data = System.Text.Encoding.ASCII.GetBytes(SerialNumberFromClient);

                //write to the file
                cs.Write(data, 0, data.Length);
                cs.Close();
                fs.Close();

            }

            //return the serial number
            return SerialNumberFromClient;
        }

        //decrypt the license file stored on the HDD
        private string GetDecryptedSerial(string Path)
        {
            //open the file
            FileStream streamReader = new FileStream(Path, FileMode.Open, FileAccess.Read);

            //decrypt the file
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();

            DES.Key = System.Text.Encoding.ASCII.GetBytes("PLACEHLD");
            DES.IV = System.Text.Encoding.ASCII.GetBytes("PLACEHLD");

            CryptoStream cs = new CryptoStream(streamReader, DES.CreateDecryptor(), CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cs);

            string Cryptic_Text = sr.ReadToEnd();

            string Return = Cryptic_Text;
            //close the fileReader
            sr.Close();

            //close the stream
            streamReader.Close();

            return Return;

        }

        //Check if the given license is valid
        private void CheckKey(string EnteredSerial, string Cryptic_Text, string FullKey, string DemoKey)
        {

            //check if the license files is correct
            //make sure that user can only use the code once
            string SerialNumberFromClient = "";
            string serialNumber = getSerialNumber(); ;

            if (!File.Exists("C:\\Users\\Public\\SharedLibrary\\first.dbt"))
            {
                //check if the file exists
                //creat the file if it does not exist
                CheckLicenseFileExist("C:\\Users\\Public\\SharedLibrary\\first.dbt", SerialNumberFromClient);


            }

            //get the date from the registry
            string date = getRegistyValue("Software\\BELDAVIO\\1.0", "Date");

            //if date is not stored in the registry this part is executed
            //in this part we store the date in the registry
            if (date == null)
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software", true);
                rk.CreateSubKey("BELDAVIO");

                rk = rk.OpenSubKey("BELDAVIO", true);

                rk.CreateSubKey("1.0");
                rk = rk.OpenSubKey("1.0", true);

                if (ConnectionAvailable("http://www.google.com"))
                {
                    //try to get the date from internet
                    DateTime now = GetNetworkTime();
                    rk.SetValue("Date", now.DayOfYear.ToString());
                    date = now.DayOfYear.ToString();
                }
                else
                {
                    //if not availible get from the smae pc
                    rk.SetValue("Date", DateTime.Now.DayOfYear.ToString());
                    date = DateTime.Now.DayOfYear.ToString();
                }
            }

            Cryptic_Text = GetDecryptedSerial("C:\\Users\\Public\\SharedLibrary\\first.dbt");


            //change the serialnumber in a validate serial
            serialNumber = serialNumber.Substring(serialNumber.Length - 8, 8);
            Int32 validSerial = Convert.ToInt32(serialNumber);
            string FullSerial = System.Math.Abs((validSerial / 23) - 18643).ToString();
            string Trial = System.Math.Abs((validSerial / 18) + 182739).ToString();


            //if the full license is entered and not stored yet, store it
            if (!FullSerial.Equals(Cryptic_Text) && FullSerial.Equals(EnteredSerial))
            {
                File.Delete("C:\\Users\\Public\\SharedLibrary\\first.dbt");
                SerialNumberFromClient = CreateLicenseFileExist("C:\\Users\\Public\\SharedLibrary\\first.dbt", EnteredSerial);


            }


            //if the license is the demo license this part is executed
            if (Trial.Equals(Cryptic_Text))
            {
                //show the demo message
                Error err = new Error("This is Demo Version of BELDAVIO");
                err.ShowDialog();

                //check the date from the second license file and if not possible from the registry
                checkDate();

                int Demo_Days = System.Convert.ToInt32(GetDecryptedSerial("C:\\Users\\Public\\SharedLibrary\\second.dbt"));
                int DateRegistry = Convert.ToInt32(date);

                //get the current date, from the internet if possible
                int currentDate;
                if (ConnectionAvailable("http://www.google.com"))
                {
                    DateTime now = GetNetworkTime();
                    //get the current date
                    currentDate = Convert.ToInt32(now.DayOfYear.ToString());
                }
                else
                {
                    //get the current date
                    currentDate = Convert.ToInt32(DateTime.Now.DayOfYear.ToString());
                }


                //compare date's
                if (Demo_Days != DateRegistry)
                {
                    //if they do not match the license was altered
                    Error err2 = new Error("Something is wrong with your license");
                    err2.ShowDialog();
                    //close the form
                    System.Windows.Forms.Form.ActiveForm.Close();
                }


                //check the difference between the days
                string diff = "";

                //show the remaining demo days
                if ((7 - (currentDate - DateRegistry)) >= 0)
                {
                    Error err1 = new Error("There are " + (7 - (currentDate - DateRegistry)).ToString() + " days left to use BELDAVIO");
                    err1.ShowDialog();

                }
                else
                {
                    Error err1 = new Error("There are " + (0).ToString() + " days left to use BELDAVIO");
                    err1.ShowDialog();
                }

                //check if the days are expired
                if ((currentDate - DateRegistry) >= 7)
                {
                    Error err3 = new Error("You can not use DEMO");
                    err3.ShowDialog();

                    //geet the serialnumber
                    EnterSerial ES = new EnterSerial();
                    ES.ShowDialog();
                    SerialNumberFromClient = ES.getEnteredSerial();

                    //if the serialnumber is valid then replace the file with fullVersion
                    if (SerialNumberFromClient.Equals(FullSerial))
                    {

                        string storedSerial = GetDecryptedSerial("C:\\Users\\Public\\SharedLibrary\\first.dbt");
                        CheckKey(SerialNumberFromClient, storedSerial, FullSerial, Trial);
                    }
                    else
                    {
                        System.Windows.Forms.Form.ActiveForm.Close();
                    }

                }

            }

            //if the demo license is entered and not stored yet this part is executed
            if (!Trial.Equals(Cryptic_Text) && Trial.Equals(EnteredSerial))
            {
                File.Delete("C:\\Users\\Public\\SharedLibrary\\first.dbt");
                SerialNumberFromClient = CreateLicenseFileExist("C:\\Users\\Public\\SharedLibrary\\first.dbt", EnteredSerial);

                Error err = new Error("This is Demo Version of BELDAVIO");
                err.ShowDialog();

                //check the date from the second license file and if not possible from the registry
                checkDate();

                int Demo_Days = System.Convert.ToInt32(GetDecryptedSerial("C:\\Users\\Public\\SharedLibrary\\second.dbt"));
                int DateRegistry = Convert.ToInt32(date);

                //get the current date, from the internet if possible
                int currentDate;
                if (ConnectionAvailable("http://www.google.com"))
                {//get the current date
                    DateTime now = GetNetworkTime();
                    currentDate = Convert.ToInt32(now.DayOfYear.ToString());

                }
                else
                {
                    currentDate = Convert.ToInt32(DateTime.Now.DayOfYear.ToString());
                }



                //compare date's
                if (Demo_Days != DateRegistry)
                {
                    //if they do not match the license was altered
                    Error err2 = new Error("Something is wrong with your license");
                    err2.ShowDialog();
                    //close the form
                    System.Windows.Forms.Form.ActiveForm.Close();
                }



                //show the remaining demo days
                if ((7 - (currentDate - DateRegistry)) >= 0)
                {
                    Error err1 = new Error("There are " + (7 - (currentDate - DateRegistry)).ToString() + " days left to use BELDAVIO");
                    err1.ShowDialog();

                }
                else
                {
                    Error err1 = new Error("There are " + (0).ToString() + " days left to use BELDAVIO");
                    err1.ShowDialog();
                }



                //check if the days are expired
                if ((currentDate - DateRegistry) >= 7)
                {
                    Error err3 = new Error("You can not use DEMO");
                    err3.ShowDialog();

                    //get the serialnumber
                    EnterSerial ES = new EnterSerial();
                    ES.ShowDialog();
                    SerialNumberFromClient = ES.getEnteredSerial();

                    string storedSerial = GetDecryptedSerial("C:\\Users\\Public\\SharedLibrary\\first.dbt");
                    CheckKey(SerialNumberFromClient, storedSerial, FullSerial, Trial);
                }
            }

            if (!FullSerial.Equals(EnteredSerial) && !Trial.Equals(EnteredSerial))
            {
                //if none of the license are correct show the messagebox that the serialnumber is not valid
                Error err4 = new Error("Your serial number is incorrect.");
                err4.ShowDialog();

                //start the form to enter the license number
                EnterSerial ES = new EnterSerial();
                ES.ShowDialog();
                SerialNumberFromClient = ES.getEnteredSerial();

                //check again
                Cryptic_Text = GetDecryptedSerial("C:\\Users\\Public\\SharedLibrary\\first.dbt");
                CheckKey(SerialNumberFromClient, Cryptic_Text, FullSerial, Trial);
            }
        }




        //this function gets the value of the temp file in registry
        //so the software can always check the license again
        private string getRegistyValue(string Path, string Temp)
        {
            //open the key in the registry
            RegistryKey key = Registry.CurrentUser.OpenSubKey(Path, false);

            //the key does not exist yet
            if (key == null)
                return null;

            //get the requested value
            string value = (string)key.GetValue(Temp);

            return value;
        }

        //get the time from the internet
        public static DateTime GetNetworkTime()
        {
            // NTP message size - 16 bytes of the digest (RFC 2030)
            var ntpData = new byte[48];

            //Setting the Leap Indicator, Version Number and Mode values
            ntpData[0] = 0x1B; //LI = 0 (no warning), VN = 3 (IPv4 only), Mode = 3 (Client Mode)

            //get the server time
            var addresses = Dns.GetHostEntry("time.windows.com").AddressList;

            //The Udp port number assigned to NTP is 123
            var ipEndPoint = new IPEndPoint(addresses[0], 123);
            //NTP uses UDP

            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Connect(ipEndPoint);

            socket.Send(ntpData);
            socket.Receive(ntpData);
            socket.Close();

            //Offset to get to the "Transmit Timestamp" field (time at which the reply 
            //departed the server for the client, in 64-bit timestamp format."

            //Get the seconds part
            ulong intPart = (ulong)ntpData[40] << 24 | (ulong)ntpData[41] << 16 | (ulong)ntpData[42] << 8 | (ulong)ntpData[43];

            //Get the seconds fraction
            ulong fractPart = (ulong)ntpData[44] << 24 | (ulong)ntpData[45] << 16 | (ulong)ntpData[46] << 8 | (ulong)ntpData[47];

            //Convert From big-endian to little-endian
            //and convert to milliseconds
            ulong milliseconds = intPart * 1000 + (fractPart * 1000) / 0x100000000L;

            DateTime networkDateTime = (new DateTime(1900, 1, 1)).AddMilliseconds((long) milliseconds);

            return networkDateTime;
        }


        //check if the program can connect to the internet
        public Boolean ConnectionAvailable(string strServer)
        {
            try
            {
                HttpWebRequest reqFP = (HttpWebRequest)HttpWebRequest.Create(strServer);

                HttpWebResponse rspFP = (HttpWebResponse)reqFP.GetResponse();
                if (HttpStatusCode.OK == rspFP.StatusCode)
                {
                    // HTTP = 200 - Internet connection available, server online
                    rspFP.Close();
                    return true;
                }
                else
                {
                    // Other status - Server or connection not available
                    rspFP.Close();
                    return false;
                }
            }
            catch (WebException)
            {
                // Exception - connection not available
                return false;
            }
        }


        //Changes the serial number in a valid serialnumber
        private string ChangeSerialCode(string SerialNumber)
        {
            string newSerial = "";
            //goes trough the serialnumber character by character
            for (int i = 0; i < SerialNumber.Length; i++)
            {
                //check if character is a letter or a digit
                char[] code = SerialNumber.ToCharArray(i, 1);
                int number;

                if (!(int.TryParse(code[0].ToString(), out number)))
                {
                    //if the character is a letter then change letter with value from alphabet
                    var convert = code[0];
                    int value;

                    if (convert.Equals(' '))
                        value = 0;
                    else
                        value = char.ToUpper(convert) - 64;

                    newSerial = newSerial + value.ToString();
                }
                else
                {   //if the character is a digit then simply add the digit
                    newSerial = newSerial + number.ToString();
                }
            }

            

            return newSerial;
        }

        //this method is called when a button od the key is pressed
        //when a button of the key is pressed it checks if it is a digit or not
        //only digits are allowed
        private void StartUnit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        //set the buttons if rear checkbox is pressed
        private void RearOfRack_CheckedChanged(object sender, EventArgs e)
        {
            SetButtonFront();
            SetButtonSide();
        }

        //clean up any resources being used
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //create the controls of the form
        private void InitializeComponent()
        {
            this.ListOfRacks_Listbox = new System.Windows.Forms.ListBox();
            this.FrontOfRack = new System.Windows.Forms.CheckBox();
            this.SideOfRack = new System.Windows.Forms.CheckBox();
            this.RearOfRack = new System.Windows.Forms.CheckBox();
            this.StartUnit = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Add = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ListOfRacks_Listbox
            // 
            this.ListOfRacks_Listbox.FormattingEnabled = true;
            this.ListOfRacks_Listbox.Location = new System.Drawing.Point(13, 13);
            this.ListOfRacks_Listbox.Name = "ListOfRacks_Listbox";
            this.ListOfRacks_Listbox.Size = new System.Drawing.Size(234, 277);
            this.ListOfRacks_Listbox.TabIndex = 0;
            this.ListOfRacks_Listbox.SelectedIndexChanged += new System.EventHandler(this.ListOfRack_SelectedIndexChanged);
            // 
            // FrontOfRack
            // 
            this.FrontOfRack.AutoSize = true;
            this.FrontOfRack.Location = new System.Drawing.Point(13, 297);
            this.FrontOfRack.Name = "FrontOfRack";
            this.FrontOfRack.Size = new System.Drawing.Size(50, 17);
            this.FrontOfRack.TabIndex = 1;
            this.FrontOfRack.Text = "Front";
            this.FrontOfRack.UseVisualStyleBackColor = true;
            this.FrontOfRack.CheckedChanged += new System.EventHandler(this.FrontOfRack_CheckedChanged);
            // 
            // SideOfRack
            // 
            this.SideOfRack.AutoSize = true;
            this.SideOfRack.Location = new System.Drawing.Point(98, 296);
            this.SideOfRack.Name = "SideOfRack";
            this.SideOfRack.Size = new System.Drawing.Size(47, 17);
            this.SideOfRack.TabIndex = 2;
            this.SideOfRack.Text = "Side";
            this.SideOfRack.UseVisualStyleBackColor = true;
            // 
            // RearOfRack
            // 
            this.RearOfRack.AutoSize = true;
            this.RearOfRack.Location = new System.Drawing.Point(198, 296);
            this.RearOfRack.Name = "RearOfRack";
            this.RearOfRack.Size = new System.Drawing.Size(49, 17);
            this.RearOfRack.TabIndex = 3;
            this.RearOfRack.Text = "Rear";
            this.RearOfRack.UseVisualStyleBackColor = true;
            this.RearOfRack.CheckedChanged += new System.EventHandler(this.RearOfRack_CheckedChanged);
            // 
            // StartUnit
            // 
            this.StartUnit.BackColor = System.Drawing.SystemColors.Window;
            this.StartUnit.ForeColor = System.Drawing.SystemColors.InfoText;
            this.StartUnit.Location = new System.Drawing.Point(147, 332);
            this.StartUnit.Name = "StartUnit";
            this.StartUnit.Size = new System.Drawing.Size(100, 20);
            this.StartUnit.TabIndex = 4;
            this.StartUnit.TextChanged += new System.EventHandler(this.StartUnit_TextChanged);
            this.StartUnit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.StartUnit_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 335);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Start Unit";
            // 
            // Add
            // 
            this.Add.Location = new System.Drawing.Point(85, 369);
            this.Add.Name = "Add";
            this.Add.Size = new System.Drawing.Size(75, 23);
            this.Add.TabIndex = 6;
            this.Add.Text = "Add";
            this.Add.UseVisualStyleBackColor = true;
            this.Add.Click += new System.EventHandler(this.Add_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(60, 398);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(140, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "support@rackvendor.example";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 398);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "B.1";
            // 
            // FillRackForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(259, 420);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Add);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.StartUnit);
            this.Controls.Add(this.RearOfRack);
            this.Controls.Add(this.SideOfRack);
            this.Controls.Add(this.FrontOfRack);
            this.Controls.Add(this.ListOfRacks_Listbox);
            this.Name = "FillRackForm";
            this.Text = "FillRack BELDAVIO®";
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        //this class is just to contains informations about the Hdd
        private class HardDrive
        {
            //define all variables
            private string model = null;
            private string name = null;
            private string type = null;
            private string serialNo = null;

            public string Model
            {
                get
                {
                    return this.model;
                }
                set
                {
                    this.model = value;
                }
            }

            public string Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    this.name = value;
                }
            }

            public string Type
            {
                get
                {
                    return this.type;
                }
                set
                {
                    this.type = value;
                }
            }

            public string SerialNo
            {
                get
                {
                    return this.serialNo;
                }
                set
                {
                    this.serialNo = value;
                }
            }

        }


    }

    



}
