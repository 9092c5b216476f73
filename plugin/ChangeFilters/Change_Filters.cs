/*
 * Lets the user choose signal-type filters and rebuilds each selected AutoCAD block from its
 * attributes and a SQLite device table. The constructor collects the selected block references
 * before the form is built. Save_Click reads each block through attrBR, looks up part number,
 * modification code and input/output lists through getInfoSQLite, and passes the results to
 * Full_Block or Chosen. Working state lives in instance and static fields that are cleared between
 * blocks and between runs. A second group of methods handles a licence key and a 30-day demo,
 * using DES-encrypted files, a disk serial read through WMI, and NTP time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using System.Data.SQLite;
using System.Collections;
using System.Management;
using System.IO;
using System.Security.Cryptography;
using System.Net.Sockets;
using Microsoft.Win32;
using System.Net;
using ErrorForm = CreateTerm.ErrorInformation;

namespace ChangeFilters
{
    public partial class Change_Filters : Form
    {
        /// <summary>
        /// Signal codes collected by getSelectedTypes from the ticked checkboxes; it stays empty
        /// when no box is ticked, and that empty state chooses the Full_Block path in Save_Click.
        /// </summary>
        List<string> TypeOfSignal = new List<string>();
        /// <summary>
        /// Filled once by the constructor; Save_Click works only from the ObjectId list beside it.
        /// </summary>
        List<BlockReference> SelectedBR = new List<BlockReference>();
        List<ObjectId> SelectedBR_ID = new List<ObjectId>();
        /// <summary>
        /// Holds "Sysname - Manufacturer Model" entries for devices whose part-number lookup
        /// returned an empty string; shown sorted after a Save run and then cleared.
        /// </summary>
        List<string> NotExistedDevices_spisok = new List<string>();
        /// <summary>
        /// Option values gathered by attrBR for the block currently being processed; cleared before
        /// and after each block because attrBR only appends.
        /// </summary>
        List<string> HardOptions = new List<string>();
        List<string> SoftOptions = new List<string>();
        /// <summary>
        /// Sysnames already handled in the current Save run, so a later block with the same SYSNAME
        /// is skipped whether it was built or reported missing.
        /// </summary>
        List<string> Sysnames = new List<string>();
        /// <summary>
        /// Per-block attribute values; attrBR resets them to null before each read, so a block
        /// without a tag never inherits the previous block's value.
        /// </summary>
        string Sysname, FullModel, Location, IP_Addr;
        /// <summary>
        /// Static, so these values are shared by every instance of the form; User is reset to an
        /// empty string rather than null because it is passed as a query parameter.
        /// </summary>
        static string HO_Ins="", HO_Outs="", BlockName="", Ins, Outs, Power, User="";
        int test;
        #region Class
        /// <summary>
        /// Simple holder for one disk's model, interface type and serial, filled by
        /// getSerialNumber.
        /// </summary>
        class HardDrive
        {
            private string model = null;
            private string name = null;
            private string type = null;
            private string serialNo = null;

            public string Model
            {
                get { return model; }
                set { model = value; }
            }
            public string Name
            {
                get { return name; }
                set { name = value; }
            }
            public string Type
            {
                get { return type; }
                set { type = value; }
            }
            public string SerialNo
            {
                get { return serialNo; }
                set { serialNo = value; }
            }
        }
        #endregion

        /// <summary>
        /// Prompts for a selection before the controls exist, so the selection happens before the
        /// form is shown.
        /// </summary>
        public Change_Filters()
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acDb = acDoc.Database;
            using (Transaction tr = acDb.TransactionManager.StartTransaction())
            {
                // Получаем границы выделенных объектов
                Autodesk.AutoCAD.EditorInput.PromptSelectionResult selResult = acDoc.Editor.GetSelection();
                if (selResult.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                {
                    Autodesk.AutoCAD.EditorInput.SelectionSet selSet = selResult.Value;
                    foreach (Autodesk.AutoCAD.EditorInput.SelectedObject oBj in selSet)
                    {
                        // Skips null entries in the selection set.
                        if ((oBj as Object) != null)
                        {
                            // The entity is opened for write, although this constructor only
                            // records its reference and id.
                            Entity acEnt = tr.GetObject(oBj.ObjectId, OpenMode.ForWrite) as Entity;
                            if (acEnt != null)
                            {
                                // The cast throws for any entity that is not a block reference;
                                // the empty catch turns that into skipping the entity, so only
                                // blocks reach the lists.
                                try
                                {
                                    BlockReference br = (BlockReference)acEnt;
                                    SelectedBR_ID.Add(br.ObjectId);
                                    SelectedBR.Add(br);
                                }
                                catch (System.Exception) { }
                            }
                        }
                    }
                }
                // Commits even when nothing was selected or the prompt was cancelled, leaving both
                // lists empty.
                tr.Commit();
            }

            InitializeComponent();
        }

        private void Video_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void Audio_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void Network_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void Control_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void Sync_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void Fibre_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void PowerSupply_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Hides the form while blocks are rebuilt and dialogs are shown, then shows it again at
        /// the end.
        /// </summary>
        private void Save_Click(object sender, EventArgs e)
        {
            this.Hide();
            PurgeList(TypeOfSignal);
            PurgeList(HardOptions);
            PurgeList(SoftOptions);
            // Must follow the TypeOfSignal purge, since getSelectedTypes only appends.
            getSelectedTypes();
            for (int i = 0; i < SelectedBR_ID.Count(); i++)
            {
                // attrBR appends options, so they are cleared first to stop the previous block's
                // options carrying into this one.
                PurgeList(HardOptions);
                PurgeList(SoftOptions);
                attrBR(SelectedBR_ID.ElementAt(i)); // В этой функции заполняются такие параметры, как: SYSNAME, MODEL, опции, POWER, LOCATION, IP, USER

                // A block whose SYSNAME was already processed or reported in this run is skipped
                // entirely.
                if (Sysnames.Contains(Sysname)) continue;
                // A block with no MODEL tag is skipped silently and its Sysname is not recorded.
                if(FullModel != null)
                {
                    // The first word becomes Manufacturer and the rest are rejoined with single
                    // spaces; "Sony HDC 3500" gives Manufacturer "Sony" and Model "HDC 3500".
                    // Manufacturer also names the database file that getInfoSQLite opens.
                    string[] ModelWords = FullModel.Split(' ');
                    string Manufacturer = ModelWords[0];
                    string Model = "";
                    for (int j = 1; j < ModelWords.Count(); j++)
                    {
                        Model = Model + ModelWords[j];
                        if (j == ModelWords.Count() - 1) break;
                        Model = Model + " ";
                    }
                    string PartNumber = getInfoSQLite(Manufacturer, "select Manuf from Full_Table where Manufacturer = @p0 AND Model = @p1 AND User = @p2", Manufacturer, Model, User);
                    // An empty result means the file, the row or the query failed, because
                    // getInfoSQLite returns "" in each of those cases.
                    if (PartNumber.Equals(""))
                    {
                        NotExistedDevices_spisok.Add(Sysname + " - " + Manufacturer + " " + Model);
                        Sysnames.Add(Sysname);
                        continue;
                    }
                    else
                    {
                        string Mod = getInfoSQLite(Manufacturer, "select Mod from Full_Table where Manufacturer = @p0 AND Model = @p1 AND User = @p2", Manufacturer, Model, User);
                        // When the main table gives "No", each hard option is tried in order until
                        // one returns something other than "No"; a missing row returns "", which
                        // also stops the loop. With no hard options, Mod stays "No".
                        if (Mod.Equals("No"))
                        {
                            for (int j = 0; j < HardOptions.Count(); j++)
                            {
                                Mod = getInfoSQLite(Manufacturer, "select Mod from Options_Hard where Manufacturer = @p0 AND Model = @p1 AND OptName = @p2", Manufacturer, Model, HardOptions.ElementAt(j));
                                if (!Mod.Equals("No")) break;
                            }
                        }
                        // For example, PartNumber "P100" and Mod "A" give block name "P100A_1".
                        BlockName = PartNumber + Mod + "_1";
                        // The static fields are reset so a failed lookup cannot leave the previous
                        // block's values.
                        Ins = "";
                        Outs = "";
                        //Взятие INs и OUTs с твердых опций и смешивание их в одно на выходе Hard_Ins и Hard_Outs
                        Ins = getInfoSQLite(Manufacturer, "select INs from Full_Table where Manufacturer = @p0 AND Model = @p1 AND User = @p2", Manufacturer, Model, User);
                        Outs = getInfoSQLite(Manufacturer, "select OUTs from Full_Table where Manufacturer = @p0 AND Model = @p1 AND User = @p2", Manufacturer, Model, User);
                        string Options_Hard = getInfoSQLite(Manufacturer, "select Options_Hard from Full_Table where Manufacturer = @p0 AND Model = @p1 AND User = @p2", Manufacturer, Model, User);
                        // Each hard option's INs and OUTs are appended with a backslash separator,
                        // and "No" means none. For example, Ins "SDI" plus option INs "HDMI" gives
                        // "SDI\HDMI", while Ins "No" plus "HDMI" gives just "HDMI".
                        if (Options_Hard.Contains("Yes"))
                        {
                            for (int j = 0; j < HardOptions.Count; j++)
                            {
                                HO_Ins = getInfoSQLite(Manufacturer, "select INs from Options_Hard where Manufacturer = @p0 AND Model = @p1 AND OptName = @p2", Manufacturer, Model, HardOptions.ElementAt(j));
                                HO_Outs = getInfoSQLite(Manufacturer, "select OUTs from Options_Hard where Manufacturer = @p0 AND Model = @p1 AND OptName = @p2", Manufacturer, Model, HardOptions.ElementAt(j));
                                if (!HO_Ins.Equals("No"))
                                {
                                    if (Ins.Equals("No")) Ins = HO_Ins;
                                    else Ins = Ins + "\\" + HO_Ins;
                                }
                                if (!HO_Outs.Equals("No"))
                                {
                                    if (Outs.Equals("No")) Outs = HO_Outs;
                                    else Outs = Outs + "\\" + HO_Outs;
                                }
                            }
                        }

                        // A count of zero occurs when no checkbox is ticked; any ticked box sends
                        // the block to Chosen with the selected codes.
                        if (TypeOfSignal.Count() == 0) // Выбраны все фильтры
                        {
                            Full_Block Full = new Full_Block();
                            Full.CreateBlock_Full(BlockName, Sysname, Power, Ins, Outs, TypeOfSignal, Manufacturer, Model, HardOptions, PartNumber, Mod, SoftOptions, Location, IP_Addr, User);
                        }
                        else
                        {
                            Chosen Cho = new Chosen();
                            Cho.CreateBlock_Chosen(BlockName, Sysname, Power, Ins, Outs, TypeOfSignal, Manufacturer, Model, HardOptions, PartNumber, Mod, SoftOptions, Location, IP_Addr, User);
                        }
                        // Clears the options here as well, so the lists are empty after the last
                        // block.
                        PurgeList(HardOptions);
                        PurgeList(SoftOptions);
                        Sysnames.Add(Sysname);
                    }
                }
            }
            // The missing-device dialog is modal and appears only when at least one device was not
            // found.
            if (NotExistedDevices_spisok.Count > 0)
            {
                NotExistedDevices_spisok.Sort(); // Сортировка по алфавиту имен
                NotExistedDevices NotEx = new NotExistedDevices(NotExistedDevices_spisok);
                NotEx.ShowDialog();
            }
            // Clears run state so the next Save starts fresh; SelectedBR_ID is kept, so a later
            // Save processes the same blocks again.
            NotExistedDevices_spisok.Clear();
            PurgeList(Sysnames);
            PurgeList(TypeOfSignal);
            this.Show();
        }

        #region Function
        private string getInfoSQLite(string Database, string commandText, params string[] values)
        {
            string info;
            if (File.Exists("C:\\Users\\Public\\SharedLibrary\\" + Database + ".xml"))
            {
                using (SQLiteConnection cnn = new SQLiteConnection("Data Source=C:\\Users\\Public\\SharedLibrary\\" + Database + ".xml" + ";Version=3"))
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = cnn.CreateCommand())
                    {
                        cmd.CommandText = commandText;
                        cmd.CommandType = CommandType.Text;
                        for (int k = 0; k < values.Length; k++)
                        {
                            // Binds values[k] to @pk; for example, three values bind @p0, @p1 and
                            // @p2.
                            cmd.Parameters.AddWithValue("@p" + k, values[k]);
                        }
                        try
                        {
                            // A null scalar, meaning no matching row, throws a
                            // NullReferenceException on ToString and is turned into "". The
                            // command is then run a second time and that result is discarded.
                            info = cmd.ExecuteScalar().ToString();
                            cmd.ExecuteNonQuery();
                        }
                        
                        catch (SQLiteException)
                        {
                            info = "";
                        }
                        catch (System.NullReferenceException)
                        {
                            info = "";
                        }
                    }
                    cnn.Close();
                }
            }
            else
            {
                info = "";
            }
            return info;
        }// Получить информацию из SQLite датабаза
        /// <summary>
        /// Reads one block's attribute tags into the shared fields. SYSNAME and MODEL need an exact
        /// tag match; the other fields match by substring, or by prefix for IP. When several tags
        /// match one single-valued field, the last one read wins.
        /// </summary>
        private void attrBR(ObjectId br_ObId)
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acDb = acDoc.Database;
            Sysname = FullModel = Power = Location = IP_Addr = null;
            User = "";
            using (Transaction tr = acDb.TransactionManager.StartTransaction())
            {
                BlockReference br = (BlockReference)tr.GetObject(br_ObId, OpenMode.ForRead);
                Autodesk.AutoCAD.DatabaseServices.AttributeCollection attsColl = br.AttributeCollection;
                foreach (ObjectId oid in attsColl)
                {
                    AttributeReference attRef = (AttributeReference)tr.GetObject(oid, OpenMode.ForRead);
                    if (attRef.Tag.Equals("SYSNAME"))
                    {
                        Sysname = attRef.TextString;
                    }
                    if(attRef.Tag.Equals("MODEL"))
                    {
                        FullModel = attRef.TextString;
                    }
                    // Any tag containing HARD goes only to HardOptions, because the next test
                    // excludes HARD; for example, "HARD_OPTION1" is a hard option and "OPTION1" is
                    // a soft one.
                    if (attRef.Tag.Contains("HARD"))
                    {
                        HardOptions.Add(attRef.TextString);
                    }
                    if (attRef.Tag.Contains("OPTION") && !attRef.Tag.Contains("HARD"))
                    {
                        SoftOptions.Add(attRef.TextString);
                    }
                    if (attRef.Tag.Contains("POWER"))
                    {
                        Power = attRef.TextString;
                    }
                    if (attRef.Tag.Contains("LOCATION"))
                    {
                        Location = attRef.TextString;
                    }
                    if (attRef.Tag.StartsWith("IP"))
                    {
                        IP_Addr = attRef.TextString;
                    }
                    if (attRef.Tag.Contains("USER"))
                    {
                        User = attRef.TextString;
                    }
                }
                tr.Commit();
            }
        }// Прочитать атрибуты блока
        /// <summary>
        /// Maps each ticked checkbox to a fixed code, always in the same order; the Save routine
        /// passes the resulting list to the block builders.
        /// </summary>
        private void getSelectedTypes()
        {
            if (Video.Checked)
            {
                TypeOfSignal.Add("VideoD");
            }
            if (Audio.Checked)
            {
                TypeOfSignal.Add("AudioD");
            }
            if (VideoAnalog.Checked)
            {
                TypeOfSignal.Add("VideoA");
            }
            if (AudioAnalog.Checked)
            {
                TypeOfSignal.Add("AudioA");
            }
            if (Network.Checked)
            {
                TypeOfSignal.Add("LAN");
            }
            if (Control.Checked)
            {
                TypeOfSignal.Add("CTRL");
            }
            if (Sync.Checked)
            {
                TypeOfSignal.Add("Sync");
            }
            if (Fibre.Checked)
            {
                TypeOfSignal.Add("Fibre");
            }
            if (PowerSupply.Checked)
            {
                TypeOfSignal.Add("PWR");
            }
            if (Data.Checked)
            {
                TypeOfSignal.Add("Data");
            }
        }// Взять выбранные чекбоксы
        #endregion

        private void Change_Filters_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Empties the list in place, keeping the same instance that other fields and calls refer
        /// to.
        /// </summary>
        private void PurgeList(List<string> list)
        {
            list.RemoveRange(0, list.Count());
        }

        #region TryLicense

        /// <summary>
        /// Runs only when the file is missing, so the first run's day of year, from 1 to 366, stays
        /// stored as encrypted ASCII digits in a hidden file.
        /// </summary>
        private void checkDate()
        {
            if (!File.Exists("C:\\Users\\Public\\SharedLibrary\\second.dbt"))
            {
                FileStream fsout = new FileStream("C:\\Users\\Public\\SharedLibrary\\" + "second.dbt", FileMode.OpenOrCreate, FileAccess.Write);
                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
                DES.Key = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");
                DES.IV = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");
                CryptoStream cs = new CryptoStream(fsout, DES.CreateEncryptor(), CryptoStreamMode.Write);
                cs.Write(ASCIIEncoding.ASCII.GetBytes(DateTime.Now.DayOfYear.ToString()), 0, (DateTime.Now.DayOfYear.ToString()).Length);
                cs.Close();
                fsout.Close();
                File.SetAttributes("C:\\Users\\Public\\SharedLibrary\\" + "second.dbt", FileAttributes.Hidden);
            }
        } // Проверка даты 

        /// <summary>
        /// Only the first Win32_DiskDrive entry is used, and it receives the serial from the first
        /// Win32_PhysicalMedia entry; a missing serial becomes "None". The result is encoded by
        /// ChangeSerialCode. If no physical media entry is returned, the result is "".
        /// </summary>
        private string getSerialNumber()
        {
            string email = "";
            ArrayList hardDrive = new ArrayList();
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
            foreach (ManagementObject share in searcher.Get())
            {
                HardDrive hd = new HardDrive();
                hd.Model = share["Model"].ToString();
                hd.Type = share["InterfaceType"].ToString();
                hardDrive.Add(hd);
            }
            searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
            foreach (ManagementObject share in searcher.Get())
            {
                HardDrive hd = (HardDrive)hardDrive[0];
                if (share["SerialNumber"] == null)
                    hd.SerialNo = "None";
                else
                    hd.SerialNo = share["SerialNumber"].ToString();

                email = ChangeSerialCode(hd.SerialNo);
                break;
            }

            return email;
        } // Взять серийный номер комьютера

        /// <summary>
        /// Creates the folder as hidden only when it does not already exist; an existing folder's
        /// attributes are left unchanged.
        /// </summary>
        private void CheckFolderExist(string Path)
        {
            if (!Directory.Exists(Path))
            {
                System.IO.DirectoryInfo folder = System.IO.Directory.CreateDirectory(Path);
                folder.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
            }
        } // Проверка папки

        /// <summary>
        /// When the file is missing, prompts for a serial, writes it DES-encrypted to a hidden file
        /// and returns it; otherwise returns the argument unchanged.
        /// </summary>
        private string CheckLicenseFileExist(string Path, string SerialNumberFromClient)
        {
            if (!File.Exists(Path))
            {
                EnterSerial enter = new EnterSerial();
                enter.ShowDialog();
                SerialNumberFromClient = enter.getEnteredSerial();
                FileStream fsout = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Write);
                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
                DES.Key = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");
                DES.IV = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");
                CryptoStream cs = new CryptoStream(fsout, DES.CreateEncryptor(), CryptoStreamMode.Write);
                cs.Write(ASCIIEncoding.ASCII.GetBytes(SerialNumberFromClient), 0, (SerialNumberFromClient).Length);
                cs.Close();
                fsout.Close();
                File.SetAttributes(Path, FileAttributes.Hidden);
            }
            return SerialNumberFromClient;
        } // Проверка на наличие файла лицензии

        /// <summary>
        /// Same encryption and write as CheckLicenseFileExist, but with no prompt and without
        /// setting the hidden attribute.
        /// </summary>
        private string CreateLicenseFileExist(string Path, string SerialNumberFromClient)
        {
            if (!File.Exists(Path))
            {
                FileStream fsout = new FileStream(Path, FileMode.OpenOrCreate, FileAccess.Write);
                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
                DES.Key = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");
                DES.IV = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");
                CryptoStream cs = new CryptoStream(fsout, DES.CreateEncryptor(), CryptoStreamMode.Write);
                cs.Write(ASCIIEncoding.ASCII.GetBytes(SerialNumberFromClient), 0, (SerialNumberFromClient).Length);
                cs.Close();
                fsout.Close();
            }
            return SerialNumberFromClient;
        } // Создание файлов

        /// <summary>
        /// Decrypts the whole file to text with the same key and IV used for writing; a missing
        /// file makes the FileStream constructor throw.
        /// </summary>
        private string GetDecryptedSerial(string Path)
        {
            FileStream fr = new FileStream(Path, FileMode.Open, FileAccess.Read);

            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();

            DES.Key = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");

            DES.IV = ASCIIEncoding.ASCII.GetBytes("KEY_HERE");

            CryptoStream cs = new CryptoStream(fr, DES.CreateDecryptor(), CryptoStreamMode.Read);

            StreamReader sr = new StreamReader(cs);

            string val = sr.ReadToEnd();
            string SerialNumberFromClient = val;
            sr.Close();

            fr.Close();

            return SerialNumberFromClient;
        }

        /// <summary>
        /// The Cryptic_Text, FullKey and DemoKey arguments are replaced before they are read, so
        /// only EnteredSerial affects the outcome. Each branch that prompts again calls this method
        /// recursively with the new entry.
        /// </summary>
        private void CheckKey(string EnteredSerial, string Cryptic_Text, string FullKey, string DemoKey)
        {
            string SerialNumberFromClient = "";
            string SerialNumber = getSerialNumber();
            if (!File.Exists("C:\\Users\\Public\\SharedLibrary\\" + "first.dbt"))
            {
                // Ensures first.dbt exists before it is decrypted on the next line, prompting for
                // a serial when it does not.
                CheckLicenseFileExist("C:\\Users\\Public\\SharedLibrary\\first.dbt", SerialNumberFromClient);
            }
            Cryptic_Text = GetDecryptedSerial("C:\\Users\\Public\\SharedLibrary\\first.dbt");
            // Keeps the last eight characters of the encoded disk serial and turns dashes into
            // zeros so Convert.ToInt32 can parse them; fewer than eight characters makes Substring
            // throw.
            SerialNumber = SerialNumber.Substring(SerialNumber.Length - 8, 8);
            if (SerialNumber.Contains("-"))
            {
                SerialNumber = SerialNumber.Replace("-", "0");
            }
            int SerialValue = System.Convert.ToInt32(SerialNumber);
            // Both keys use integer division; for example, 12345678 gives FullKey |536768 - 18643|
            // = "518125" and DemoKey 685871 + 182739 = "868610".
            FullKey = Math.Abs((SerialValue / 23) - 18643).ToString();
            DemoKey = Math.Abs((SerialValue / 18) + 182739).ToString();
            if (FullKey.Equals(Cryptic_Text))
            {

            }
            // A correct full key entered while the stored text differs replaces first.dbt with the
            // entered key.
            if (!FullKey.Equals(Cryptic_Text) && FullKey.Equals(EnteredSerial))
            {
                File.Delete("C:\\Users\\Public\\SharedLibrary\\" + "first.dbt");
                SerialNumberFromClient = CreateLicenseFileExist("C:\\Users\\Public\\SharedLibrary\\" + "first.dbt", EnteredSerial);
            }
            // Demo path: the start day comes from second.dbt and today comes from NTP when a web
            // request succeeds, or the local clock otherwise.
            if (DemoKey.Equals(Cryptic_Text))
            {
                ErrorForm err = new ErrorForm("This is Demo Version of BELDAVIO");
                err.ShowDialog();
                checkDate();
                // Вывести расчёт на доступное время
                int First = Convert.ToInt32(GetDecryptedSerial("C:\\Users\\Public\\SharedLibrary\\" + "second.dbt"));
                int Second;
                bool IsOn = ConnectionAvailable("http://www.google.com");
                if (IsOn)
                {
                    Second = Convert.ToInt32(GetNetworkTime().DayOfYear.ToString());  
                }
                else
                {
                    Second = Convert.ToInt32(DateTime.Now.DayOfYear.ToString()); 
                }

                // Handles a year rollover; for example, start day 350 and today 5 give 370, so 20
                // days have passed and 10 remain.
                if (Second < First)
                {
                    Second += 365;
                }
                // The message shows the days remaining, floored at zero.
                if (!((30 - (Second - First)) < 0))
                {
                    ErrorForm err2 = new ErrorForm("There are " + (30 - (Second - First)).ToString() + " days left to use BELDAVIO");
                    err2.ShowDialog();
                }
                else
                {
                    ErrorForm err3 = new ErrorForm("There are " + 0 + " days left to use BELDAVIO");
                    err3.ShowDialog();
                }
                // After 30 or more days, asks for a serial; a full key restarts the check, and
                // anything else closes the active form.
                if (!((Second - First) < 30))
                {
                    ErrorForm err4 = new ErrorForm("You can not use DEMO");
                    err4.ShowDialog();
                    EnterSerial enter = new EnterSerial();
                    enter.ShowDialog();
                    SerialNumber = enter.getEnteredSerial();
                    if (SerialNumber.Equals(FullKey))
                    {
                        string Cryptic_Text_Temp = GetDecryptedSerial("C:\\Users\\Public\\SharedLibrary\\" + "first.dbt");
                        CheckKey(SerialNumber, Cryptic_Text_Temp, FullKey, DemoKey);
                    }
                    else
                    {
                        ActiveForm.Close();
                    }
                }
            }
            // A demo key entered while the stored text differs is saved to first.dbt, and the same
            // 30-day countdown follows. Here, a new entry after expiry is checked recursively
            // whatever it is.
            if (!DemoKey.Equals(Cryptic_Text) && DemoKey.Equals(EnteredSerial))
            {
                File.Delete("C:\\Users\\Public\\SharedLibrary\\" + "first.dbt");
                SerialNumberFromClient = CreateLicenseFileExist("C:\\Users\\Public\\SharedLibrary\\" + "first.dbt", EnteredSerial);

                ErrorForm err = new ErrorForm("This is Demo Version of BELDAVIO");
                err.ShowDialog();
                checkDate();
                int First = Convert.ToInt32(GetDecryptedSerial("C:\\Users\\Public\\SharedLibrary\\" + "second.dbt"));
                int Second;
                bool IsOn = ConnectionAvailable("http://www.google.com");
                if (IsOn)
                {
                    Second = Convert.ToInt32(GetNetworkTime().DayOfYear.ToString());  
                }
                else
                {
                    Second = Convert.ToInt32(DateTime.Now.DayOfYear.ToString()); 
                }

                if (Second < First)
                {
                    Second += 365;
                }
                if (!((30 - (Second - First)) < 0))
                {
                    ErrorForm err2 = new ErrorForm("There are " + (30 - (Second - First)).ToString() + " days left to use BELDAVIO");
                    err2.ShowDialog();
                }
                else
                {
                    ErrorForm err3 = new ErrorForm("There are " + 0 + " days left to use BELDAVIO");
                    err3.ShowDialog();
                }
                if (!((Second - First) < 30))
                {
                    ErrorForm err4 = new ErrorForm("You can not use DEMO");
                    err4.ShowDialog();
                    EnterSerial enter = new EnterSerial();
                    enter.ShowDialog();
                    SerialNumber = enter.getEnteredSerial();
                    string Cryptic_Text_Temp = GetDecryptedSerial("C:\\Users\\Public\\SharedLibrary\\" + "first.dbt");
                    CheckKey(SerialNumber, Cryptic_Text_Temp, FullKey, DemoKey);
                }
            }
            // Any entry matching neither key shows an error and prompts again recursively, so the
            // dialog repeats until a valid key is typed.
            if (!FullKey.Equals(EnteredSerial) && !DemoKey.Equals(EnteredSerial))
            {
                ErrorForm err = new ErrorForm("Your serial number is incorrect.");
                err.ShowDialog();
                EnterSerial enter = new EnterSerial();
                enter.ShowDialog();
                SerialNumber = enter.getEnteredSerial();
                string Cryptic_Text_Temp = GetDecryptedSerial("C:\\Users\\Public\\SharedLibrary\\" + "first.dbt");
                CheckKey(SerialNumber, Cryptic_Text_Temp, FullKey, DemoKey);
            }
        } // Проверка ключа

        /// <summary>
        /// Opens the HKCU subkey read-only and returns the named value cast to string.
        /// </summary>
        private string getRegistyValue(string Path, string Temp)
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(Path, false);
            string stringValue = (string)regKey.GetValue(Temp);
            return stringValue;
        } // Получение через реестр в компьютере данных пользователя

        /// <summary>
        /// Sends a 48-byte NTP request over UDP port 123 to the first resolved address and reads
        /// the transmit timestamp from bytes 40 to 47, stored as seconds since 1900 plus a 32-bit
        /// fraction.
        /// </summary>
        public static DateTime GetNetworkTime()
        {
            // Время с NTP сервера
            byte[] ntpData = new byte[48];
            ntpData[0] = 0x1B;
            IPAddress[] addresses = Dns.GetHostEntry("pool.ntp.org").AddressList;
            IPEndPoint ipEndPoint = new IPEndPoint(addresses[0], 123);
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Connect(ipEndPoint);
            socket.Send(ntpData);
            socket.Receive(ntpData);
            socket.Close();

            ulong intPart = (ulong)ntpData[40] << 24 | (ulong)ntpData[41] << 16 | (ulong)ntpData[42] << 8 | ntpData[43];
            ulong fractPart = (ulong)ntpData[44] << 24 | (ulong)ntpData[45] << 16 | (ulong)ntpData[46] << 8 | ntpData[47];
            // The fraction is scaled by 1000 / 2^32; for example, 0x80000000 adds 500 ms.
            ulong milliseconds = (intPart * 1000) + ((fractPart * 1000) / 4294967296UL);

            DateTime networkDateTime = new DateTime(1900, 1, 1).AddMilliseconds((long)milliseconds);
            return networkDateTime;
        }

        /// <summary>
        /// Returns true only for a 200 response. A WebException returns false, and any other
        /// exception propagates to the caller.
        /// </summary>
        public bool ConnectionAvailable(string strServer)
        {
            try
            {
                HttpWebRequest reqFP = (HttpWebRequest)HttpWebRequest.Create(strServer);

                HttpWebResponse rspFP = (HttpWebResponse)reqFP.GetResponse();
                if (HttpStatusCode.OK == rspFP.StatusCode)
                {
                    rspFP.Close();
                    return true;
                }
                else
                {
                    rspFP.Close();
                    return false;
                }
            }
            catch (WebException)
            {
                return false;
            }
        }
        /// <summary>
        /// Digits are copied, a space becomes 0, and any other character becomes its uppercase code
        /// minus 64; for example, "A1 b" becomes "1102", and "-" becomes "-19".
        /// </summary>
        string ChangeSerialCode(string SerialNumber)
        {
            string newSerial = "";
            char SerialChar;
            int SerialInt;
            for (int i = 0; i < SerialNumber.Length; i++)
            {
                SerialChar = SerialNumber.ToCharArray(i, 1)[0];
                bool isit = int.TryParse(SerialChar.ToString(), out SerialInt);
                if (!isit)
                {
                    if (SerialChar.Equals(' '))
                    {
                        SerialInt = 0;
                    }
                    else
                    {
                        SerialInt = ((int)char.ToUpper(SerialChar)) - 64;
                    }
                    newSerial += SerialInt.ToString();
                }
                else
                {
                    newSerial += SerialInt.ToString();
                }
            }
            return newSerial;
        }
        #endregion
    }
}
