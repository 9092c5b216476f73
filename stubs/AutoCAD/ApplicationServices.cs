// Stand-in for AutoCAD's Autodesk.AutoCAD.ApplicationServices namespaces, not AutoCAD itself:
// one document at a time, windows shown with WinForms.
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class Document
    {
        public Document(string name)
        {
            Name = name;
            Database = new Database();
            Editor = new Editor(this);
        }
        public string Name { get; }
        public Database Database { get; }
        public Editor Editor { get; }
        public DocumentLock LockDocument() => new DocumentLock();
    }

    public sealed class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }

    /// <summary>One document at a time: the one added last is the active one.</summary>
    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; private set; }
        public Document Add(string name) => MdiActiveDocument = new Document(name);
    }

    public static class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;
        public static void UpdateScreen() => Core.Application.UpdateScreen();
        public static void ShowModelessDialog(Form form) => form.Show();
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        public static void UpdateScreen() { }
    }
}
