// Stand-in for AutoCAD's Autodesk.AutoCAD.ApplicationServices namespaces, not AutoCAD itself:
// one document at a time, windows shown with WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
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
            Database = new Database(true, false);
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

    public class DocumentCollection : IEnumerable<Document>
    {
        readonly List<Document> documents = new List<Document>();
        Document active;
        public Document MdiActiveDocument
        {
            get => active;
            set { if (value != null && !documents.Contains(value)) documents.Add(value); active = value; }
        }
        public int Count => documents.Count;
        public Document Add(string name)
        {
            Document doc = new Document(name);
            MdiActiveDocument = doc;
            return doc;
        }
        public IEnumerator<Document> GetEnumerator() => documents.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;
        public static void UpdateScreen() => Core.Application.UpdateScreen();
        public static DialogResult ShowModalDialog(Form form) => Core.Application.ShowModalDialog(form);
        public static DialogResult ShowModalDialog(IWin32Window owner, Form form) => Core.Application.ShowModalDialog(form);
        public static void ShowModelessDialog(Form form) => Core.Application.ShowModelessDialog(form);
        public static void ShowModelessDialog(IWin32Window owner, Form form) => Core.Application.ShowModelessDialog(form);
        public static void ShowAlertDialog(string message) => Core.Application.ShowAlertDialog(message);
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        public static void UpdateScreen() { }
        public static DialogResult ShowModalDialog(Form form) => form.ShowDialog();
        public static DialogResult ShowModalDialog(IWin32Window owner, Form form) => form.ShowDialog();
        public static void ShowModelessDialog(Form form) => form.Show();
        public static void ShowModelessDialog(IWin32Window owner, Form form) => form.Show();
        public static void ShowAlertDialog(string message) => MessageBox.Show(message, "AutoCAD");
    }
}
