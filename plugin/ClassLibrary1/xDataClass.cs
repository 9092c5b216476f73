using Autodesk.AutoCAD.DatabaseServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace ClassLibrary1
{
    public class xDataClass
    {
        /// <summary>
        /// The registered application name that the cable records are kept under.
        /// </summary>
        private const string AppName = "CABLE_NUMBER";

        /// <summary>
        /// Writes the cable number, the OUT record and the IN record onto the entity as extended
        /// data, replacing what this application held there before. The name must be in the
        /// RegApp table first, so it is added when missing. Runs in a transaction of its own,
        /// nested in the caller's.
        /// </summary>
        public void AttachXDataToSelectionSetObjects(string number, string xDataOUT, string xDataIN, ObjectId entityId)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                RegAppTable rat = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForRead);
                if (!rat.Has(AppName))
                {
                    rat.UpgradeOpen();
                    RegAppTableRecord ratr = new RegAppTableRecord();
                    ratr.Name = AppName;
                    rat.Add(ratr);
                    tr.AddNewlyCreatedDBObject(ratr, true);
                }

                Entity ent = (Entity)tr.GetObject(entityId, OpenMode.ForWrite);
                using (ResultBuffer rb = new ResultBuffer(
                    new TypedValue((int)DxfCode.ExtendedDataRegAppName, AppName),
                    new TypedValue((int)DxfCode.ExtendedDataAsciiString, number),
                    new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataOUT),
                    new TypedValue((int)DxfCode.ExtendedDataAsciiString, xDataIN)))
                {
                    ent.XData = rb;
                }
                tr.Commit();
            }
        }
    }
}
