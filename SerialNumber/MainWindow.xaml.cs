/*
 * Reads disk information from WMI when the generate button is clicked and shows a numeric code
 * derived from a drive serial number. The click handler first collects the model and interface
 * type of each Win32_DiskDrive into a list. It then reads the first Win32_PhysicalMedia serial
 * number, stores it on the first list entry, and passes it to ChangeSerialCode, whose digit string
 * is written to TextBox_Code.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Management;

namespace SerialNumber
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        
        public MainWindow()
        {
            InitializeComponent();
        }
        private class HardDrive
        {
            private string model = null;
            public string Model
            {
                get { return model; }
                set { model = value; }
            }
            private string name = null;
            public string Name
            {
                get { return name; }
                set { name = value; }
            }
            private string type = null;
            public string Type
            {
                get {return type;}
                set {type = value; }
            }
            private string serialNo = null;
            public string SerialNo
            {
                get { return serialNo; }
                set { serialNo = value; }
            }
        }
        private void BTN_Generate_Click(object sender, RoutedEventArgs e)
        {
       
            // Each entry is a HardDrive, cast back when read, and entries are added in WMI
            // enumeration order.
            ArrayList driveList = new ArrayList();
            ManagementObjectSearcher moSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");

            //search model no and interface type
            foreach (ManagementObject managementObject in moSearcher.Get())
            {
                HardDrive hardDrive = new HardDrive();
                hardDrive.Model = managementObject["Model"].ToString();
                hardDrive.Type = managementObject["InterfaceType"].ToString();
                driveList.Add(hardDrive);
            }

            moSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
            //search serial no
            foreach (ManagementObject managementObject in moSearcher.Get())
            {
                // Only the first physical media result is used because the loop breaks after it,
                // and its serial is attached to the first disk drive found, so at least one
                // Win32_DiskDrive result must exist here.
                HardDrive hardDrive = (HardDrive)driveList[0];
                hardDrive.SerialNo = managementObject["SerialNumber"].ToString();
                String newSerialCode = ChangeSerialCode(hardDrive.SerialNo);
                TextBox_Code.Text = newSerialCode;
                break;
            }
        }
        /// <summary>
        /// Builds the code one character at a time: digits are copied, a space becomes 0, and a
        /// letter becomes its alphabet position, so "A1 b" gives "1", "1", "0", "2", which is
        /// "1102".
        /// </summary>
        private String ChangeSerialCode(String SerialNumber)
        {
            //replace alpha with integer
            String newSerialCode = "";
            //convert alpha with int
            for (int i = 0; i < SerialNumber.Length; i++)
            {
                char[] code = SerialNumber.ToCharArray(i,1);
                int n;
                bool isNumeric = int.TryParse(code[0].ToString(), out n);
                if (!isNumeric)
                {
                    char returnValue = code[0];
                    // Upper-casing makes 'b' and 'B' both 66 - 64 = 2, and letters after 'I' give
                    // two digits ('Z' gives 26), so the code can be longer than the serial.
                    int alphaNumber = returnValue.Equals(' ')? 0:(Char.ToUpper(returnValue) - 64);
                    newSerialCode = newSerialCode + alphaNumber.ToString();
                }
                else
                {
                    newSerialCode = newSerialCode + n.ToString();
                }
            }
            return newSerialCode;
        }
    }
}
