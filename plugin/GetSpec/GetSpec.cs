namespace GetSpec
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.IO;
    using System.Linq;

    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Runtime;
    using Autodesk.AutoCAD.EditorInput;

    using CSharpJExcel.Jxl;
    using CSharpJExcel.Jxl.Format;
    using CSharpJExcel.Jxl.Write;
    using CSharpJExcel.Jxl.Write.Biff;

    using FileInfo = System.IO.FileInfo;
    using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
    using Exception = System.Exception;
    using NotExistedDevices = ChangeFilters.NotExistedDevices;

    /// <summary>
    /// Building the equipment specification from drawing blocks into an Excel file
    /// </summary>
    public class GetSpec
    {
        // все блоки 
        private List<BlockReference> SelectedBR = new List<BlockReference>();

        // все блоки плана
        private List<ObjectId> SelectedBR_ID = new List<ObjectId>();

        // все несуществующие блоки
        private List<string> NotExistedDevices_spisok = new List<string>();

        // точно все Sysname в плане
        private List<string> Sysnames = new List<string>();

        // все HARD опции
        private List<string> HardOptions = new List<string>();

        // все опции
        private List<string> Options = new List<string>();

        // лист со всеми типами коннекторов по Term panel
        private List<string> List_Of_Connectors = new List<string>();

        // лист со всеми коннекторами по типам, например 1 110 blades
        private List<string> List_Of_Connectors_Num = new List<string>();

        // равно количеству блоков Term panel
        private List<int> Connectors_Num = new List<int>();

        // лист различия
        private List<int> numberFor_position = new List<int>();

        private static string Sysname, FullModel, Power, Location, Rackname, RackSize, Patchname, Patchsize, Termname, Termsize,
                              PatchType, IP_addr, DepthOfRack, DepthOfPanel, User;

        private static string TermType = "";

        private static int FullSize = 0, checkForPrevious = 0;

        /// <summary>
        /// Creates the specification file at the chosen path
        /// </summary>
        [CommandMethod("GetSpec")]
        public void CreatePath()
        {
            // Сохраняем в файл с указанным именем
            PathToSpec PathToSpec = new PathToSpec();
            string path = PathToSpec.SaveFileAs();

            if (path.Equals("")) { }
            else
            {
                // собираем все блоки на чертеже в список
                SelectAllBR();

                // те уникальные Sysnames
                List<ObjectId> distinctt = DistinctBR(SelectedBR_ID);

                // создание файла для записи
                Workbook wb_R;
                WritableWorkbook book;
                WritableSheet sheet;

                // создаем файл и записываем заголовки
                if (File.Exists(path))
                {
                    // The existing file is opened and rewritten through a writable copy. Cells
                    // outside the new rows keep their old contents, and later cells overwrite row
                    // 0 and the data rows.
                    wb_R = Workbook.getWorkbook(new FileInfo(path));
                    // открываем существующий файл
                    book = Workbook.createWorkbook(new FileInfo(path), wb_R);
                    sheet = book.getSheet(0);

                    // выделяем первую строчку жирным, меняем цвет заливки
                    WritableCellFormat cf2 = new WritableCellFormat();
                    cf2.setBorder(Border.ALL, BorderLineStyle.THIN);
                    cf2.setShrinkToFit(true);
                    cf2.setBackground(Colour.PALE_BLUE);

                    // заголовок первой строчки (первой ячейки)
                    sheet.addCell(new Label(0, 0, "Option Type", cf2));
                    // заголовок второй строчки (второй ячейки)
                    sheet.addCell(new Label(1, 0, "N", cf2));
                    // заголовок третьей строчки (третьей ячейки)
                    sheet.addCell(new Label(2, 0, "Sysname", cf2));
                    // заголовок четвертой строчки (четвертой ячейки)
                    sheet.addCell(new Label(3, 0, "Manufacturer", cf2));
                    // заголовок пятой строчки (пятой ячейки)
                    sheet.addCell(new Label(4, 0, "Model", cf2));
                    // заголовок шестой строчки (шестоц ячейки)
                    sheet.addCell(new Label(5, 0, "Description", cf2));
                    // заголовок седьмой строчки (седьмой ячейки)
                    sheet.addCell(new Label(6, 0, "Quantity", cf2));
                    // заголовок восьмой строчки (восьмой ячейки)
                    sheet.addCell(new Label(7, 0, "Power", cf2));
                    // заголовок девятой строчки (девятой ячейки)
                    sheet.addCell(new Label(8, 0, "Location", cf2));
                    // заголовок десятой строчки (восьмой ячейки)
                    sheet.addCell(new Label(9, 0, "IP Address", cf2));
                }
                else
                {
                    // создаем отчет
                    WritableWorkbook book2 = Workbook.createWorkbook(new FileInfo(path));

                    // создаем в новом отчете лист с названием List1 и номером 0
                    WritableSheet sheet2 = book2.createSheet("List1", 0);

                    // запись в созданный отчет и закрытие его
                    book2.write();
                    // The new file must be written and closed first, because the writable workbook
                    // below is always built as a copy of a file read from disk.
                    book2.close();

                    // открываем созданный отчет
                    wb_R = Workbook.getWorkbook(new FileInfo(path));

                    // создание нового отчета на основе существующего
                    book = Workbook.createWorkbook(new FileInfo(path), wb_R);

                    // выбор листа для работы
                    sheet = book.getSheet(0);

                    // выделяем первую строчку жирным, меняем цвет заливки
                    WritableCellFormat cf2 = new WritableCellFormat();
                    cf2.setBorder(Border.ALL, BorderLineStyle.THIN);
                    cf2.setShrinkToFit(true);
                    cf2.setBackground(Colour.PALE_BLUE);

                    // заголовок первой строчки (первой ячейки)
                    sheet.addCell(new Label(0, 0, "Option Type", cf2));
                    // заголовок второй строчки (второй ячейки)
                    sheet.addCell(new Label(1, 0, "N", cf2));
                    // заголовок третьей строчки (третьей ячейки)
                    sheet.addCell(new Label(2, 0, "Sysname", cf2));
                    // заголовок четвертой строчки (четвертой ячейки)
                    sheet.addCell(new Label(3, 0, "Manufacturer", cf2));
                    // заголовок пятой строчки (пятой ячейки)
                    sheet.addCell(new Label(4, 0, "Model", cf2));
                    // заголовок шестой строчки (шестоц ячейки)
                    sheet.addCell(new Label(5, 0, "Description", cf2));
                    // заголовок седьмой строчки (седьмой ячейки)
                    sheet.addCell(new Label(6, 0, "Quantity", cf2));
                    // заголовок восьмой строчки (восьмой ячейки)
                    sheet.addCell(new Label(7, 0, "Power", cf2));
                    // заголовок девятой строчки (девятой ячейки)
                    sheet.addCell(new Label(8, 0, "Location", cf2));
                    // заголовок десятой строчки (восьмой ячейки)
                    sheet.addCell(new Label(9, 0, "IP Address", cf2));
                }

                // переменные
                int i = 0, b = 0, first_massiv_end = 0, second_massiv_end = 0, final_length_of_list = 0;

                /* запускаем цикл на запись в файл */
                try
                {
                    WritableCellFormat cf3 = new WritableCellFormat();
                    cf3.setBorder(Border.ALL, BorderLineStyle.THIN);
                    cf3.setShrinkToFit(true);

                    // если нет элементов в списке
                    if (distinctt.Count == 0) { numberFor_position.Add(distinctt.Count()); }

                    // запись устройств в файл
                    for (; i < distinctt.Count(); i++)
                    {
                        // могут не отображаться
                        Rackname = "";
                        Patchname = "";
                        Termname = "";
                        FullModel = "";
                        Power = "";
                        Location = "";
                        IP_addr = "";
                        User = "";

                        // aquiring data from block
                        attrBR(distinctt.ElementAt(i));

                        // первый столбец - Device 
                        // 2 столбец N
                        // 3 столбец Sysname
                        // 4 столбец Manufacturer
                        // 5 столбец Model
                        // 6 столбец Description   
                        // 7 столбец Quantity
                        // 8 столбец Power
                        // 9 столбец Location
                        // 10 столбец IP Address

                        sheet.addCell(new Label(0, i + 1 + b, "Device", cf3));
                        // The device number is written as "n.0", and its options as n.1, n.2 and
                        // so on in the loops below.
                        sheet.addCell(new Label(1, i + 1 + b, Convert.ToString(i + 1) + ".0".ToString(), cf3));
                        sheet.addCell(new Label(2, i + 1 + b, Sysname, cf3));

                        string Manufacturer_from_Model = "";
                        string Model_from_Model = "";
                        // FullModel = Manufacturer + Model
                        string[] words = FullModel.Split(' ');
                        // The first space splits the manufacturer from the model. For example
                        // "Cisco Catalyst 9300" gives "Cisco" and "Catalyst 9300". Multiple spaces
                        // produce empty words that rejoin as extra spaces.
                        Manufacturer_from_Model = words[0];
                        Model_from_Model = "";
                        for (int z = 1; z < words.Count(); z++)
                        {
                            Model_from_Model = Model_from_Model + words[z];
                            if (z == (words.Count() - 1)) { break; }
                            else { Model_from_Model = Model_from_Model + " "; }
                        }
                        sheet.addCell(new Label(3, i + 1 + b, Manufacturer_from_Model, cf3));
                        sheet.addCell(new Label(4, i + 1 + b, Model_from_Model, cf3));
                        //описание из базы данных

                        string Description = getInfoSQLite(Manufacturer_from_Model, "select Comment from Full_Table where Manufacturer = @p0 AND Model = @p1 AND User = @p2", Manufacturer_from_Model, Model_from_Model, User);

                        // если нет в базе какого-то Девайса
                        if (Description.Equals(""))
                        {
                            // A device missing from the library gets only its Device, N and
                            // Sysname cells. Its options are dropped, and b does not move. The
                            // next device with row i+1 still lands on the next row.
                            NotExistedDevices_spisok.Add(Sysname + " - " + Manufacturer_from_Model + " " + Model_from_Model);
                            // The option lists must be emptied here as well, because attrBR
                            // appends to them. Without this, the next device would also list this
                            // device's options.
                            PurgeList(HardOptions);
                            PurgeList(Options);
                        }
                        else
                        {
                            sheet.addCell(new Label(5, i + 1 + b, Description, cf3));
                            sheet.addCell(new Label(6, i + 1 + b, "1", cf3));

                            // POWER is expected to end in one unit character, which is removed so
                            // the rest parses as an en-US double. For example "350W" becomes 350.
                            // An empty or missing POWER leaves the cell empty.
                            if (!Power.Equals(""))
                            {
                                Power = Power.Remove(Power.Length - 1);

                                sheet.addCell(new Number(7, i + 1 + b, Convert.ToDouble(Power, new System.Globalization.CultureInfo("en-US")), cf3));
                            }
                            sheet.addCell(new Label(8, i + 1 + b, Location, cf3));
                            sheet.addCell(new Label(9, i + 1 + b, IP_addr, cf3));

                            // запус цикла для записи в отчет покупных частей
                            for (int j = 0; j < HardOptions.Count(); j++)
                            {
                                // Hard options take the rows directly under their device, and
                                // plain options follow after them. b counts every option row
                                // written so far.
                                sheet.addCell(new Label(0, i + 1 + b + 1 + j, "Hard Option", cf3));
                                sheet.addCell(new Label(1, i + 1 + b + 1 + j, Convert.ToString(i + 1) + "." + Convert.ToString(j + 1).ToString(), cf3));
                                sheet.addCell(new Label(3, i + 1 + b + 1 + j, Manufacturer_from_Model, cf3));
                                sheet.addCell(new Label(4, i + 1 + b + 1 + j, HardOptions.ElementAt(j), cf3));

                                // получаем description из базы данных
                                string Description_from_database_opt = getInfoSQLite(Manufacturer_from_Model, "select Comment from Options_Hard where Manufacturer = @p0 AND Model = @p1 AND OptName = @p2", Manufacturer_from_Model, Model_from_Model, HardOptions.ElementAt(j));
                                sheet.addCell(new Label(5, i + 1 + b + 1 + j, Description_from_database_opt, cf3));

                                //колличество
                                sheet.addCell(new Label(6, i + 1 + b + 1 + j, "1", cf3));

                                // мощность опции из базы данных
                                string Power_from_database_opt = getInfoSQLite(Manufacturer_from_Model, "select Power from Options_Hard where Manufacturer = @p0 AND Model = @p1 AND OptName = @p2", Manufacturer_from_Model, Model_from_Model, HardOptions.ElementAt(j));
                                // an option missing from the library has no power to write
                                if (!Power_from_database_opt.Equals("")) sheet.addCell(new Number(7, i + 1 + b + 1 + j, Convert.ToDouble(Power_from_database_opt), cf3));
                            }

                            // запись опций
                            for (int j = 0; j < Options.Count(); j++)
                            {
                                sheet.addCell(new Label(0, i + 1 + b + 1 + HardOptions.Count() + j, "Option", cf3));
                                sheet.addCell(new Label(1, i + 1 + b + 1 + HardOptions.Count() + j, Convert.ToString(i + 1) + "." + Convert.ToString(HardOptions.Count() + j + 1).ToString(), cf3));
                                sheet.addCell(new Label(3, i + 1 + b + 1 + HardOptions.Count() + j, Manufacturer_from_Model, cf3));
                                sheet.addCell(new Label(4, i + 1 + b + 1 + HardOptions.Count() + j, Options.ElementAt(j), cf3));

                                // получаем description из базы данных
                                string Description_from_database_opt = getInfoSQLite(Manufacturer_from_Model, "select Comment from Options where Manufacturer = @p0 AND Model = @p1 AND OptName = @p2", Manufacturer_from_Model, Model_from_Model, Options.ElementAt(j));
                                sheet.addCell(new Label(5, i + 1 + b + 1 + HardOptions.Count() + j, Description_from_database_opt, cf3));

                                //колличество
                                sheet.addCell(new Label(6, i + 1 + b + 1 + HardOptions.Count() + j, "1", cf3));

                                //мощность                               
                                sheet.addCell(new Label(7, i + 1 + b + 1 + HardOptions.Count() + j, "0", cf3));
                            }

                            // колличество записанных строчек
                            b += HardOptions.Count() + Options.Count();

                            Sysnames.Add(Sysname);

                            // обнуление
                            PurgeList(HardOptions);
                            PurgeList(Options);
                        }
                        // This is the index of the last device row, found in the library or not.
                        // Later sections are placed after it.
                        first_massiv_end = i;
                    }

                    // список со всеми блоками Rack со всего чертежа
                    var Rack = DistinctRack(SelectedBR_ID);

                    // отсортируем все в этом листе
                    SortListOfRack(Rack);

                    // если нет элементов в списке
                    if (Rack.Count() == 0) { numberFor_position.Add(Rack.Count()); }

                    // переменные
                    int j_2 = 0;

                    // запускаем цикл для создания в файле Excel шапки для каждого найденного блока
                    for (j_2 = 0; j_2 < Rack.Count(); j_2++)
                    {
                        // могут отсутствовать нужные параметры
                        Rackname = "";

                        // берем аттрибуты из блока
                        attrBR(Rack.ElementAt(j_2));

                        // первый столбец - Device 
                        // 2 столбец N
                        // 3 столбец Sysname
                        // 4 столбец Manufacturer
                        // 5 столбец Model
                        // 6 столбец Description   
                        // 7 столбец Quantity
                        // 8 столбец Power
                        // 9 столбец Location
                        // 10 столбец IP Address
                        sheet.addCell(new Label(0, j_2 + 1 + b + first_massiv_end + 1 - numberFor_position.Count(), "Rack", cf3));
                        // Rack numbers continue after the last device number. first_massiv_end + 1
                        // is the count of devices; numberFor_position.Count() takes one away for
                        // each earlier section that had no blocks.
                        sheet.addCell(new Label(1, j_2 + 1 + b + first_massiv_end + 1 - numberFor_position.Count(), Convert.ToString(j_2 + 1 + first_massiv_end + 1 - numberFor_position.Count()) + ".0".ToString(), cf3));
                        sheet.addCell(new Label(2, j_2 + 1 + b + first_massiv_end + 1 - numberFor_position.Count(), Rackname, cf3));
                        sheet.addCell(new Label(3, j_2 + 1 + b + first_massiv_end + 1 - numberFor_position.Count(), "Rack", cf3));
                        if (!DepthOfRack.Contains("\""))
                        {
                            sheet.addCell(new Label(4, j_2 + 1 + b + first_massiv_end + 1 - numberFor_position.Count(), "Rack,Height is " + RackSize + " units, Depth is " + DepthOfRack + " mm.", cf3));
                        }
                        else
                        {
                            sheet.addCell(new Label(4, j_2 + 1 + b + first_massiv_end + 1 - numberFor_position.Count(), "Rack,Height is " + RackSize + " units, Depth is " + DepthOfRack + ".", cf3));
                        }
                        sheet.addCell(new Label(6, j_2 + 1 + b + first_massiv_end + 1 - numberFor_position.Count(), "1", cf3));

                        second_massiv_end = j_2;
                    }

                    // создали блоки iPatch 
                    var iPatch = DistinctPatch(SelectedBR_ID);

                    // отсортируем все в этом листе
                    SortListOfPatch(iPatch);

                    // если нет элементов в списке
                    if (iPatch.Count() == 0) { numberFor_position.Add(iPatch.Count()); }

                    // переменные
                    int i_3 = 0, third_massiv_end = 0;

                    // запускаем цикл для создания в файле Excel блоков iPatch
                    for (i_3 = 0; i_3 < iPatch.Count(); i_3++)
                    {
                        // могут отсутствовать нужные параметры
                        Patchname = "";

                        // берем аттрибуты из блока
                        attrBR(iPatch.ElementAt(i_3));

                        //  такие данные вообще есть?
                        if (string.IsNullOrEmpty(DepthOfPanel) || DepthOfPanel.Equals(""))
                        {
                            // A panel without TERMDEPTH or PATCHDEPTH gets 80 as its depth.
                            // DepthOfPanel is cleared after each panel so this default can apply
                            // again.
                            DepthOfPanel = "80";
                        }

                        // первый столбец - Device 
                        // 2 столбец N
                        // 3 столбец Sysname
                        // 4 столбец Manufacturer
                        // 5 столбец Model
                        // 6 столбец Description   
                        // 7 столбец Quantity
                        // 8 столбец Power
                        // 9 столбец Location
                        // 10 столбец IP Address
                        sheet.addCell(new Label(0, i_3 + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 - numberFor_position.Count(), "Patch Panel", cf3));
                        // Patch panel numbering continues after the racks. It uses the same offset
                        // as the row, less b, because option rows do not take an N number of their
                        // own.
                        sheet.addCell(new Label(1, i_3 + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 - numberFor_position.Count(), Convert.ToString(i_3 + 1 + first_massiv_end + 1 + second_massiv_end + 1 - numberFor_position.Count()) + ".0".ToString(), cf3));
                        sheet.addCell(new Label(2, i_3 + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 - numberFor_position.Count(), Patchname, cf3));
                        sheet.addCell(new Label(3, i_3 + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 - numberFor_position.Count(), "Patch Panel", cf3));
                        // The "mm" suffix follows this panel's depth, unless it is given in inches.
                        if (!DepthOfPanel.Contains("\""))
                        {
                            sheet.addCell(new Label(4, i_3 + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 - numberFor_position.Count(), "Patch Panel, Size is " + Patchsize + ", Depth is " + DepthOfPanel + "mm with connectors: " + PatchType, cf3));
                        }
                        else
                        {
                            sheet.addCell(new Label(4, i_3 + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 - numberFor_position.Count(), "Patch Panel, Size is " + Patchsize + ", Depth is " + DepthOfPanel + " with connectors: " + PatchType, cf3));
                        }



                        sheet.addCell(new Label(6, i_3 + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 - numberFor_position.Count(), "1", cf3));

                        third_massiv_end = i_3;
                        DepthOfPanel = "";
                    }

                    // создали список блоков Term Panel со всего чертежа
                    var TermPanel = DistinctTerm(SelectedBR_ID);

                    // отсортируем все в этом листе
                    SortListOfTerm(TermPanel);

                    // переменные
                    int k = 0;
                    string TypeString = "";

                    // если нет элементов в списке
                    if (TermPanel.Count() == 0) { numberFor_position.Add(iPatch.Count()); }

                    // запускаем цикл для создания в файле Excel блоков Term Panel
                    for (; k < TermPanel.Count(); k++)
                    {
                        // могут отсутствовать нужные параметры
                        TermType = TermTypeString(TermPanel.ElementAt(k), TypeString);

                        // Drops the last character of FULL DESCRIPTION before the value is used. A
                        // panel without that attribute gives an empty string here and lists no
                        // connectors.
                        if (!TermType.Equals(""))
                        {
                            TermType = TermType.Remove(TermType.Length - 1);
                            List_Of_Connectors.Add(TermType);
                        }

                        // берем аттрибуты из блока
                        attrBR(TermPanel.ElementAt(k));

                        //  такие данные вообще есть?
                        if (string.IsNullOrEmpty(DepthOfPanel) || DepthOfPanel.Equals(""))
                        {
                            DepthOfPanel = "80";
                        }

                        // первый столбец - Device 
                        // 2 столбец N
                        // 3 столбец Sysname
                        // 4 столбец Manufacturer
                        // 5 столбец Model
                        // 6 столбец Description   
                        // 7 столбец Quantity
                        // 8 столбец Power
                        // 9 столбец Location
                        // 10 столбец IP Address
                        sheet.addCell(new Label(0, k + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 + third_massiv_end + 1 - numberFor_position.Count(), "Term Panel", cf3));
                        // The N value follows the rows of the earlier sections, so Term Panel
                        // numbers continue after the last Patch Panel number.
                        sheet.addCell(new Label(1, k + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 + third_massiv_end + 1 - numberFor_position.Count(), Convert.ToString(k + 1 + first_massiv_end + 1 + second_massiv_end + 1 + third_massiv_end + 1 - numberFor_position.Count()) + ".0".ToString(), cf3));
                        sheet.addCell(new Label(2, k + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 + third_massiv_end + 1 - numberFor_position.Count(), Termname, cf3));
                        sheet.addCell(new Label(3, k + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 + third_massiv_end + 1 - numberFor_position.Count(), "Term Panel", cf3));
                        if (!DepthOfPanel.Contains("\""))
                        {
                            sheet.addCell(new Label(4, k + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 + third_massiv_end + 1 - numberFor_position.Count(), "Term Panel with connectors: " + TermType + " ,Depth is " + DepthOfPanel + "mm", cf3));
                        }
                        else
                        {
                            sheet.addCell(new Label(4, k + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 + third_massiv_end + 1 - numberFor_position.Count(), "Term Panel with connectors: " + TermType + " ,Depth is " + DepthOfPanel, cf3));
                        }
                        sheet.addCell(new Label(6, k + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 + third_massiv_end + 1 - numberFor_position.Count(), "1", cf3));

                        // обнуляем переменные
                        Termname = "";
                        TermType = "";

                        final_length_of_list = k;
                        DepthOfPanel = "";
                    }

                    // если нет элементов в списке
                    if (List_Of_Connectors.Count() == 0) { numberFor_position.Add(List_Of_Connectors.Count()); }

                    // запускаем цикл с записью в отдельный массив всех коннекторов с разбивкой их по количеству ("1 110 blades" a ele ne "1 110 blades, 2 110 blades") 
                    for (int ind = 0; ind < List_Of_Connectors.Count(); ind++)
                    {

                        string a = List_Of_Connectors[ind];
                        // FULL DESCRIPTION holds a comma separated list such as "1 110 blades,2
                        // 110 blades". Each piece becomes its own key for the count below.
                        string[] words_2 = a.Split(',');
                        for (int i2 = 0; i2 < words_2.Count(); i2++)
                        {
                            List_Of_Connectors_Num.Add(words_2[i2]);
                        }
                    }

                    // посчитать одинаковые
                    Dictionary<string, int> myDictionaryX = List_Of_Connectors_Num.GroupBy(x => x).ToDictionary(g => g.Key, g => g.Count());

                    // переменная для вычисления количества записей
                    int last_massiv_end = 0;

                    // цикл записи в отдельный лист всех коннекторов
                    for (int ind = 0; ind < myDictionaryX.Count(); ind++)
                    {
                        // The row formula mirrors the Term Panel rows and then adds one more, so
                        // the connector totals start on the row right after the last Term Panel
                        // row. With one device, no options, one rack, one patch panel and one term
                        // panel, that is row 5.
                        sheet.addCell(new Label(0, ind + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 + third_massiv_end + final_length_of_list + 2 - numberFor_position.Count(), "Panel Connector", cf3));
                        sheet.addCell(new Label(4, ind + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 + third_massiv_end + final_length_of_list + 2 - numberFor_position.Count(), myDictionaryX.ElementAt(ind).Key, cf3));
                        sheet.addCell(new Label(6, ind + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 + third_massiv_end + final_length_of_list + 2 - numberFor_position.Count(), myDictionaryX.ElementAt(ind).Value.ToString(), cf3));
                        last_massiv_end = ind;
                    }

                    // подсчет количества записей
                    FullSize = last_massiv_end + 1 + b + first_massiv_end + 1 + second_massiv_end + 1 + third_massiv_end + final_length_of_list + 2;

                    // перезаписываем ячейки с рамкой
                    for (int j = 0; j < 10; j++)
                    {
                        // Empty cells of rows 1..FullSize are written with cf3 so that gaps left by
                        // skipped columns (for example Sysname on option rows) still get a thin
                        // border. Written cells keep their type, so power stays a number.
                        for (int l = 1; l < FullSize + 1; l++)
                        {
                            Cell cell = sheet.getCell(j, l);
                            if (cell.getContents().Equals("")) sheet.addCell(new Label(j, l, cell.getContents(), cf3));
                        }
                    }

                    // автодлина колонок
                    for (int j = 0; j < 10; j++)
                    {
                        CellView cell = sheet.getColumnView(j);
                        cell.setAutosize(true);
                        sheet.setColumnView(j, cell);
                    }
                }
                catch (ArgumentNullException) { }

                // выводим список отсутствующих в БД девайсов
                if (NotExistedDevices_spisok.Count > 0)
                {
                    // The missing devices are shown before the workbook is written and closed. The
                    // file on disk is only updated once the dialog is dismissed.
                    NotExistedDevices_spisok.Sort();
                    NotExistedDevices nd = new NotExistedDevices(NotExistedDevices_spisok);
                    nd.ShowDialog();
                }

                // The lists are instance fields. They are cleared so a second run on the same
                // GetSpec object does not shift rows, repeat missing devices or count blocks and
                // connectors twice.
                numberFor_position.Clear();
                NotExistedDevices_spisok.Clear();
                SelectedBR.Clear();
                SelectedBR_ID.Clear();
                Sysnames.Clear();
                List_Of_Connectors.Clear();
                List_Of_Connectors_Num.Clear();
                Connectors_Num.Clear();

                book.write();
                book.close();
                wb_R.close();
            }
        }

        /// <summary>
        /// Get all blocks from model space
        /// </summary>
        private void SelectAllBR()
        {
            // переменные для Автокада
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            /* открываем транзакцию*/
            using (Transaction t_x_1 = db.TransactionManager.StartTransaction())
            {
                // открываем таблицу блоков
                BlockTable blockTable = t_x_1.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

                // обходим все название блоков в таблице
                foreach (ObjectId blockID in blockTable)
                {
                    // открываем определение блока 
                    BlockTableRecord btr = t_x_1.GetObject(blockID, OpenMode.ForRead) as BlockTableRecord;

                    // обходим все объекты в определении блока
                    foreach (ObjectId objID in btr)
                    {
                        // открываем каждый объект для чтения
                        DBObject dbObj = t_x_1.GetObject(objID, OpenMode.ForRead);
                        // This scans every block definition, including nested ones and layouts
                        // other than model space. References inside other blocks are also
                        // collected.
                        if (dbObj is BlockReference)
                        {
                            try
                            {
                                // сереализуем объект
                                BlockReference block = (BlockReference)dbObj;

                                // добавляем блоки в список
                                SelectedBR.Add(block);

                                // добавляем айди в список
                                SelectedBR_ID.Add(block.ObjectId);
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception) { continue; }
                        }
                    }
                }
                t_x_1.Commit();
            }
        }

        /// <summary>
        /// Read a value from the SQLite library
        /// </summary>
        /// <param name="Database"></param>
        /// <param name="commandText"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        private string getInfoSQLite(string Database, string commandText, params string[] values)
        {
            // переменные
            string Description;

            // если такой файл существует
            if (File.Exists(@"C:\Users\Public\SharedLibrary\" + Database + ".xml"))
            {
                // подключаем библиотеки
                using (SQLiteConnection connection = new SQLiteConnection(@"Data Source=C:\Users\Public\SharedLibrary\" + Database + ".xml" + ";Version=3"))
                {
                    // открываем
                    connection.Open();

                    // выполняем команду
                    using (SQLiteCommand cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = commandText;
                        for (int p = 0; p < values.Length; p++)
                        {
                            // Parameters are numbered @p0, @p1 and so on in the order of values. A
                            // null becomes "", so a missing USER attribute matches only an empty
                            // User column.
                            cmd.Parameters.AddWithValue("@p" + p, values[p] ?? "");
                        }
                        try
                        {
                            // ExecuteScalar returns null when no row matches, and the
                            // NullReferenceException from ToString() is caught to mean not found.
                            // The query text is then run a second time by ExecuteNonQuery.
                            Description = cmd.ExecuteScalar().ToString();
                            cmd.ExecuteNonQuery();
                        }
                        catch (SQLiteException) { Description = ""; }
                        catch (System.NullReferenceException) { Description = ""; }
                    }
                    connection.Close();
                }
            }
            else
            {
                Description = "";
            }
            return Description;
        }

        /// <summary>
        /// Leave distinct Blocks
        /// </summary>
        /// <param name="SelectedBR_ID">ALL blocks in drawing</param>
        /// <returns></returns>
        private List<ObjectId> DistinctBR(List<ObjectId> SelectedBR_ID)
        {
            // переменные для Автокада
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            List<ObjectId> ClearSelectedBR_ID = new List<ObjectId>();
            List<String> ClearSelectedNames = new List<String>();

            // очищаем чертеж от ненужных блоков
            ClearUnrefedBlocks();

            for (int i_2 = 0; i_2 < SelectedBR_ID.Count(); i_2++)
            {
                // открываем транзакцию
                using (Transaction t_x_2 = db.TransactionManager.StartTransaction())
                {
                    // получаем блок из массива
                    BlockReference br = (BlockReference)t_x_2.GetObject(SelectedBR_ID.ElementAt(i_2), OpenMode.ForRead);

                    // получаем все аттрибуты этого блока
                    AttributeCollection attCol = br.AttributeCollection;

                    foreach (ObjectId attId in attCol)
                    {
                        AttributeReference attRef = (AttributeReference)t_x_2.GetObject(attId, OpenMode.ForRead);

                        // если этот аттрибут - это имя
                        if (attRef.Tag.Equals("SYSNAME"))
                        {
                            // This writes the static Sysname field, which attrBR overwrites again
                            // for each device.
                            Sysname = attRef.TextString;

                            // если в списке уже был такой блок - пропускаем его
                            if (ClearSelectedNames.Contains(Sysname)) { continue; }

                            ClearSelectedNames.Add(Sysname);

                            // добавление блока в список 
                            ClearSelectedBR_ID.Add(SelectedBR_ID.ElementAt(i_2));
                        }
                    }
                    t_x_2.Commit();
                }
            }
            return ClearSelectedBR_ID;
        }

        /// <summary>
        /// Leave distinct Rack Blocks
        /// </summary>
        /// <param name="SelectedBR_ID">ALL blocks in drawing</param>
        /// <returns></returns>
        private List<ObjectId> DistinctRack(List<ObjectId> SelectedBR_ID)
        {
            // переменные для Автокада
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            List<ObjectId> ClearSelectedBR_ID = new List<ObjectId>();
            List<String> ClearSelectedNames = new List<String>();

            // очищаем чертеж от ненужных блоков
            ClearUnrefedBlocks();

            for (int i_2 = 0; i_2 < SelectedBR_ID.Count(); i_2++)
            {
                // открываем транзакцию
                using (Transaction t_x_3 = db.TransactionManager.StartTransaction())
                {
                    // получаем блок из массива
                    BlockReference br = (BlockReference)t_x_3.GetObject(SelectedBR_ID.ElementAt(i_2), OpenMode.ForRead);

                    // получаем все аттрибуты этого блока
                    AttributeCollection attCol = br.AttributeCollection;

                    foreach (ObjectId attId in attCol)
                    {
                        AttributeReference attRef = (AttributeReference)t_x_3.GetObject(attId, OpenMode.ForRead);

                        // если этот аттрибут - это имя
                        if (attRef.Tag.Equals("RACKNAME"))
                        {
                            Sysname = attRef.TextString;

                            // если в списке уже был такой блок - пропускаем его
                            if (ClearSelectedNames.Contains(Sysname)) { continue; }

                            ClearSelectedNames.Add(Sysname);

                            // добавление блока в список 
                            ClearSelectedBR_ID.Add(SelectedBR_ID.ElementAt(i_2));
                        }
                    }
                    t_x_3.Commit();
                }
            }
            return ClearSelectedBR_ID;
        }

        // get the connector types from terminal block
        private string TermConnectors(BlockReference Block)
        {
            // переменная
            string ConnectorType = "";

            return ConnectorType;
        }

        /// <summary>
        /// Leave distinct patch panels
        /// </summary>
        /// <param name="SelectedBR_ID">ALL blocks in drawing</param>
        /// <returns></returns>
        private List<ObjectId> DistinctPatch(List<ObjectId> SelectedBR_ID)
        {
            // переменные для Автокада
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            List<ObjectId> ClearSelectedBR_ID = new List<ObjectId>();
            List<String> ClearSelectedNames = new List<String>();

            // очищаем чертеж от ненужных блоков
            ClearUnrefedBlocks();

            for (int i_2 = 0; i_2 < SelectedBR_ID.Count(); i_2++)
            {
                // открываем транзакцию
                using (Transaction t_x_8 = db.TransactionManager.StartTransaction())
                {
                    // получаем блок из массива
                    BlockReference br = (BlockReference)t_x_8.GetObject(SelectedBR_ID.ElementAt(i_2), OpenMode.ForRead);

                    // получаем все аттрибуты этого блока
                    AttributeCollection attCol = br.AttributeCollection;

                    foreach (ObjectId attId in attCol)
                    {
                        AttributeReference attRef = (AttributeReference)t_x_8.GetObject(attId, OpenMode.ForRead);

                        // если этот аттрибут - это имя
                        if (attRef.Tag.Equals("PATCHNAME"))
                        {
                            Sysname = attRef.TextString;

                            // если в списке уже был такой блок - пропускаем его
                            if (ClearSelectedNames.Contains(Sysname)) { continue; }

                            ClearSelectedNames.Add(Sysname);

                            // добавление блока в список 
                            ClearSelectedBR_ID.Add(SelectedBR_ID.ElementAt(i_2));
                        }
                    }
                    t_x_8.Commit();
                }
            }
            return ClearSelectedBR_ID;
        }

        /// <summary>
        /// Leave distinct term panels
        /// </summary>
        /// <param name="SelectedBR_ID">ALL blocks in drawing</param>
        /// <returns></returns>
        private List<ObjectId> DistinctTerm(List<ObjectId> SelectedBR_ID)
        {
            // переменные для Автокада
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            List<ObjectId> ClearSelectedBR_ID = new List<ObjectId>();
            List<String> ClearSelectedNames = new List<String>();

            // очищаем чертеж от ненужных блоков
            ClearUnrefedBlocks();

            for (int i0 = 0; i0 < SelectedBR_ID.Count(); i0++)
            {
                // открываем транзакцию
                using (Transaction t_x_9 = db.TransactionManager.StartTransaction())
                {
                    // получаем блок из массива
                    BlockReference br = (BlockReference)t_x_9.GetObject(SelectedBR_ID.ElementAt(i0), OpenMode.ForRead);

                    // получаем все аттрибуты этого блока
                    AttributeCollection attCol = br.AttributeCollection;

                    foreach (ObjectId attId in attCol)
                    {
                        AttributeReference attRef = (AttributeReference)t_x_9.GetObject(attId, OpenMode.ForRead);

                        // если этот аттрибут - это имя
                        if (attRef.Tag.Equals("TERMNAME"))
                        {
                            Sysname = attRef.TextString;

                            // если в списке уже был такой блок - пропускаем его
                            if (ClearSelectedNames.Contains(Sysname)) { continue; }

                            ClearSelectedNames.Add(Sysname);

                            // добавление блока в список 
                            ClearSelectedBR_ID.Add(SelectedBR_ID.ElementAt(i0));
                        }
                    }
                    t_x_9.Commit();
                }
            }
            return ClearSelectedBR_ID;
        }

        /// <summary>
        /// Returns the FULL DESCRIPTION attribute of the block. If the block has no such attribute,
        /// the TypeString passed in comes back unchanged.
        /// </summary>
        private string TermTypeString(ObjectId TermPanel, string TypeString)
        {
            // переменные для Автокада
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            // открываем транзакцию
            using (Transaction t_x_10 = db.TransactionManager.StartTransaction())
            {
                // получаем блок из массива
                BlockReference br = (BlockReference)t_x_10.GetObject(TermPanel, OpenMode.ForRead);

                // получаем все аттрибуты этого блока
                AttributeCollection attCol = br.AttributeCollection;

                foreach (ObjectId attId in attCol)
                {
                    AttributeReference attRef = (AttributeReference)t_x_10.GetObject(attId, OpenMode.ForRead);

                    // если этот аттрибут - это тип
                    if (attRef.Tag.Equals("FULL DESCRIPTION"))
                    {
                        TypeString = attRef.TextString;
                    }
                }

                t_x_10.Commit();
            }
            return TypeString;
        }

        /// <summary>
        /// Sorting list by name
        /// </summary>
        /// <param name="DistinctList"></param>
        private void SortListOfDevice(List<ObjectId> DistinctList)
        {
            // переменные для Автокада
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            // переменные
            string finder1 = "", finder2 = "";

            // цикл сортировки
            for (int i = DistinctList.Count() - 1; i >= 0; i--)
            {
                for (int j = 0; j <= i; j++)
                {
                    finder1 = "";
                    finder2 = "";
                    // берем нужный блок
                    using (Transaction t_x_4 = db.TransactionManager.StartTransaction())
                    {
                        // получаем блок из массива
                        BlockReference br = (BlockReference)t_x_4.GetObject(DistinctList.ElementAt(i), OpenMode.ForRead);

                        // получаем все аттрибуты этого блока
                        AttributeCollection attCol = br.AttributeCollection;

                        foreach (ObjectId attId in attCol)
                        {
                            AttributeReference attRef = (AttributeReference)t_x_4.GetObject(attId, OpenMode.ForRead);

                            // если этот аттрибут - это имя
                            if (attRef.Tag.Equals("SYSNAME"))
                            {
                                finder1 = (attRef.TextString);
                            }
                        }
                    }

                    // берем нужный блок
                    using (Transaction tx11 = db.TransactionManager.StartTransaction())
                    {
                        // получаем блок из массива
                        BlockReference br = (BlockReference)tx11.GetObject(DistinctList.ElementAt(j), OpenMode.ForRead);

                        // получаем все аттрибуты этого блока
                        AttributeCollection attCol = br.AttributeCollection;

                        foreach (ObjectId attId in attCol)
                        {
                            AttributeReference attRef = (AttributeReference)tx11.GetObject(attId, OpenMode.ForRead);

                            // если этот аттрибут - это имя
                            if (attRef.Tag.Equals("SYSNAME"))
                            {
                                finder2 = (attRef.TextString);
                            }
                        }
                    }

                    // если элемент с индексом 0 больше элемента с индексом 1 - изменяем местами
                    if (String.Compare(finder1, 0, finder2, 0, 10) < 0)
                    {
                        // The remove and insert pair swaps the items at i and j, since j <= i. For
                        // j == i it puts the item back in place.
                        ObjectId tempObj = DistinctList.ElementAt(i);
                        DistinctList.RemoveAt(i);
                        DistinctList.Insert(i, DistinctList.ElementAt(j));
                        DistinctList.RemoveAt(j);
                        DistinctList.Insert(j, tempObj);
                    }
                }
            }
        }

        /// <summary>
        /// Sorting list by name
        /// </summary>
        /// <param name="DistinctList"></param>
        private void SortListOfRack(List<ObjectId> DistinctList)
        {
            // переменные для Автокада
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            // переменные
            string finder1 = "", finder2 = "";

            // цикл сортировки
            for (int i = DistinctList.Count() - 1; i >= 0; i--)
            {
                for (int j = 0; j <= i; j++)
                {
                    finder1 = "";
                    finder2 = "";
                    // берем нужный блок
                    using (Transaction t_x_5 = db.TransactionManager.StartTransaction())
                    {
                        // получаем блок из массива
                        BlockReference br = (BlockReference)t_x_5.GetObject(DistinctList.ElementAt(i), OpenMode.ForRead);

                        // получаем все аттрибуты этого блока
                        AttributeCollection attCol = br.AttributeCollection;

                        foreach (ObjectId attId in attCol)
                        {
                            AttributeReference attRef = (AttributeReference)t_x_5.GetObject(attId, OpenMode.ForRead);

                            // если этот аттрибут - это имя
                            if (attRef.Tag.Equals("RACKNAME"))
                            {
                                finder1 = (attRef.TextString);
                            }
                        }
                    }

                    // берем нужный блок
                    using (Transaction tx12 = db.TransactionManager.StartTransaction())
                    {
                        // получаем блок из массива
                        BlockReference br = (BlockReference)tx12.GetObject(DistinctList.ElementAt(j), OpenMode.ForRead);

                        // получаем все аттрибуты этого блока
                        AttributeCollection attCol = br.AttributeCollection;

                        foreach (ObjectId attId in attCol)
                        {
                            AttributeReference attRef = (AttributeReference)tx12.GetObject(attId, OpenMode.ForRead);

                            // если этот аттрибут - это имя
                            if (attRef.Tag.Equals("RACKNAME"))
                            {
                                finder2 = (attRef.TextString);
                            }
                        }
                    }

                    // если элемент с индексом 0 больше элемента с индексом 1 - изменяем местами
                    if (String.Compare(finder1, 0, finder2, 0, 10) < 0)
                    {
                        ObjectId tempObj = DistinctList.ElementAt(i);
                        DistinctList.RemoveAt(i);
                        DistinctList.Insert(i, DistinctList.ElementAt(j));
                        DistinctList.RemoveAt(j);
                        DistinctList.Insert(j, tempObj);
                    }
                }
            }
        }

        /// <summary>
        /// Sorting List of Patch
        /// </summary>
        /// <param name="DistinctList"></param>
        private void SortListOfPatch(List<ObjectId> DistinctList)
        {
            // переменные для Автокада
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            // переменные
            string finder1 = "", finder2 = "";

            // цикл сортировки
            for (int i = DistinctList.Count() - 1; i >= 0; i--)
            {
                for (int j = 0; j <= i; j++)
                {
                    finder1 = "";
                    finder2 = "";
                    // берем нужный блок
                    using (Transaction t_x_6 = db.TransactionManager.StartTransaction())
                    {
                        // получаем блок из массива
                        BlockReference br = (BlockReference)t_x_6.GetObject(DistinctList.ElementAt(i), OpenMode.ForRead);

                        // получаем все аттрибуты этого блока
                        AttributeCollection attCol = br.AttributeCollection;

                        foreach (ObjectId attId in attCol)
                        {
                            AttributeReference attRef = (AttributeReference)t_x_6.GetObject(attId, OpenMode.ForRead);

                            // если этот аттрибут - это имя
                            if (attRef.Tag.Equals("PATCHNAME"))
                            {
                                finder1 = (attRef.TextString);
                            }
                        }
                    }

                    // берем нужный блок
                    using (Transaction tx13 = db.TransactionManager.StartTransaction())
                    {
                        // получаем блок из массива
                        BlockReference br = (BlockReference)tx13.GetObject(DistinctList.ElementAt(j), OpenMode.ForRead);

                        // получаем все аттрибуты этого блока
                        AttributeCollection attCol = br.AttributeCollection;

                        foreach (ObjectId attId in attCol)
                        {
                            AttributeReference attRef = (AttributeReference)tx13.GetObject(attId, OpenMode.ForRead);

                            // если этот аттрибут - это имя
                            if (attRef.Tag.Equals("PATCHNAME"))
                            {
                                finder2 = (attRef.TextString);
                            }
                        }
                    }

                    // если элемент с индексом 0 больше элемента с индексом 1 - изменяем местами
                    if (String.Compare(finder1, 0, finder2, 0, 10) < 0)
                    {
                        ObjectId tempObj = DistinctList.ElementAt(i);
                        DistinctList.RemoveAt(i);
                        DistinctList.Insert(i, DistinctList.ElementAt(j));
                        DistinctList.RemoveAt(j);
                        DistinctList.Insert(j, tempObj);
                    }
                }
            }
        }

        /// <summary>
        /// Sorting List of Term panels
        /// </summary>
        /// <param name="DistinctList"></param>
        private void SortListOfTerm(List<ObjectId> DistinctList)
        {
            // переменные для Автокада
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            // переменные
            string finder1 = "", finder2 = "";

            // цикл сортировки
            for (int i = DistinctList.Count() - 1; i >= 0; i--)
            {
                for (int j = 0; j <= i; j++)
                {
                    finder1 = "";
                    finder2 = "";
                    // берем нужный блок
                    using (Transaction t_x_7 = db.TransactionManager.StartTransaction())
                    {
                        // получаем блок из массива
                        BlockReference br = (BlockReference)t_x_7.GetObject(DistinctList.ElementAt(i), OpenMode.ForRead);

                        // получаем все аттрибуты этого блока
                        AttributeCollection attCol = br.AttributeCollection;

                        foreach (ObjectId attId in attCol)
                        {
                            AttributeReference attRef = (AttributeReference)t_x_7.GetObject(attId, OpenMode.ForRead);

                            // если этот аттрибут - это имя
                            if (attRef.Tag.Equals("TERMNAME"))
                            {
                                finder1 = (attRef.TextString);
                            }
                        }
                    }

                    // берем нужный блок
                    using (Transaction tx13 = db.TransactionManager.StartTransaction())
                    {
                        // получаем блок из массива
                        BlockReference br = (BlockReference)tx13.GetObject(DistinctList.ElementAt(j), OpenMode.ForRead);

                        // получаем все аттрибуты этого блока
                        AttributeCollection attCol = br.AttributeCollection;

                        foreach (ObjectId attId in attCol)
                        {
                            AttributeReference attRef = (AttributeReference)tx13.GetObject(attId, OpenMode.ForRead);

                            // если этот аттрибут - это имя
                            if (attRef.Tag.Equals("TERMNAME"))
                            {
                                finder2 = (attRef.TextString);
                            }
                        }
                    }

                    // если элемент с индексом 0 больше элемента с индексом 1 - изменяем местами
                    if (String.Compare(finder1, 0, finder2, 0, 10) < 0)
                    {
                        ObjectId tempObj = DistinctList.ElementAt(i);
                        DistinctList.RemoveAt(i);
                        DistinctList.Insert(i, DistinctList.ElementAt(j));
                        DistinctList.RemoveAt(j);
                        DistinctList.Insert(j, tempObj);
                    }
                }
            }
        }

        /// <summary>
        /// Filling arrays with data
        /// </summary>
        /// <param name="br_ObId"></param>
        private void attrBR(ObjectId br_ObId)
        {
            // переменные для Автокада
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            // берем первый блок
            using (Transaction t_x_robot = db.TransactionManager.StartTransaction())
            {
                // получаем блок из массива
                BlockReference br = (BlockReference)t_x_robot.GetObject(br_ObId, OpenMode.ForRead);

                // получаем все аттрибуты этого блока
                AttributeCollection attCol = br.AttributeCollection;

                foreach (ObjectId attId in attCol)
                {
                    AttributeReference attRef = (AttributeReference)t_x_robot.GetObject(attId, OpenMode.ForRead);

                    // если этот аттрибут - это имя
                    if (attRef.Tag.Equals("SYSNAME")) { Sysname = attRef.TextString; }

                    // если этот аттрибут - это имя
                    if (attRef.Tag.Equals("MODEL")) { FullModel = attRef.TextString; }

                    // если этот аттрибут - HARD
                    if (attRef.Tag.Contains("HARD")) { HardOptions.Add(attRef.TextString); }

                    // если этот аттрибут - OPTION
                    if (attRef.Tag.Contains("OPTION") && !attRef.Tag.Contains("HARD")) { Options.Add(attRef.TextString); }

                    // если этот аттрибут - POWER
                    if (attRef.Tag.Contains("POWER")) { Power = attRef.TextString; }

                    // если этот аттрибут - LOCATION
                    if (attRef.Tag.Contains("LOCATION")) { Location = attRef.TextString; }

                    // если этот аттрибут - IP ADDRESS
                    if (attRef.Tag.StartsWith("IP")) { IP_addr = attRef.TextString; }

                    // для Rack - RACKNAME
                    if (attRef.Tag.Contains("RACKNAME")) { Rackname = attRef.TextString; }

                    // для Rack - SIZE
                    if (attRef.Tag.Contains("SIZE")) { RackSize = attRef.TextString; }

                    // для Rack - DEPTH
                    if (attRef.Tag.Contains("DEPTH")) { DepthOfRack = attRef.TextString; }

                    // для Term panel - TERMNAME
                    if (attRef.Tag.Contains("TERMNAME")) { Termname = attRef.TextString; }

                    // для Term panel - TYPE
                    if (attRef.Tag.Contains("TYPE")) { PatchType = attRef.TextString; }

                    // для Patch panel - PATCHNAME
                    if (attRef.Tag.Contains("PATCHNAME")) { Patchname = attRef.TextString; }

                    // для Patch panel - QUANTITY
                    if (attRef.Tag.Contains("QUANTITY")) { Patchsize = attRef.TextString; }

                    // для всех - USER
                    if (attRef.Tag.Contains("USER")) { User = attRef.TextString; }

                    // для Term panel - DEPTH
                    if (attRef.Tag.Equals("TERMDEPTH")) { DepthOfPanel = attRef.TextString; }

                    // для Patch panel - DEPTH
                    if (attRef.Tag.Equals("PATCHDEPTH")) { DepthOfPanel = attRef.TextString; }

                }
                t_x_robot.Commit();
            }
        }

        /// <summary>
        /// Clear List
        /// </summary>
        /// <param name="list"></param>
        private void PurgeList(List<string> list)
        {
            // This empties the list in place, so the caller's field keeps the same list instance.
            list.RemoveRange(0, list.Count());
            return;
        }

        /// <summary>
        /// Clear unreferenced blocks from model space (buggy abit)
        /// </summary>
        public void ClearUnrefedBlocks()
        {
            // открытие транзакции
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            using (Transaction t_x_new_1 = db.TransactionManager.StartTransaction())
            {
                // открываем таблицу блоков
                BlockTable bt = t_x_new_1.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;

                // перебор всего в таблице блоков
                foreach (ObjectId id in bt)
                {
                    // сериализуем таблицу блоков
                    BlockTableRecord btr = t_x_new_1.GetObject(id, OpenMode.ForWrite) as BlockTableRecord;

                    // если блоки неиспользуемые и не находяться в модели - стирать
                    if (btr.GetBlockReferenceIds(false, false).Count == 0 && !btr.IsLayout)
                    {
                        btr.Erase();
                    }
                }
                t_x_new_1.Commit();
            }
            // the collected references inside the erased definitions are gone with them
            SelectedBR_ID.RemoveAll(id => id.IsErased);
        }
    }
}
