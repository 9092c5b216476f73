// Stand-in for AutoCAD's Autodesk.AutoCAD.EditorInput namespace, not AutoCAD itself: every
// prompt prints its message and reads the next line of the command line (AutoCADStandIn.CommandLine).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using AutoCADStandIn;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { None = 5000, Modeless = 5027, Other = 5028, OK = 5100, Keyword = -5005, Cancel = -5002, Error = -5001 }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string text) { Status = status; StringResult = text; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
    }
    public class PromptIntegerResult : PromptResult
    {
        internal PromptIntegerResult(PromptStatus status, int value) : base(status, null) { Value = value; }
        public int Value { get; }
    }
    public class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus status, double value) : base(status, null) { Value = value; }
        public double Value { get; }
    }
    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, Point3d value) : base(status, null) { Value = value; }
        public Point3d Value { get; }
    }
    public class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value) { Status = status; Value = value; }
        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public class SelectedObject
    {
        internal SelectedObject(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; }
    }

    public class SelectionSet : IEnumerable<SelectedObject>
    {
        readonly List<SelectedObject> items;
        internal SelectionSet(IEnumerable<ObjectId> ids) { items = ids.Select(id => new SelectedObject(id)).ToList(); }
        public int Count => items.Count;
        public SelectedObject this[int index] => items[index];
        public ObjectId[] GetObjectIds() => items.Select(i => i.ObjectId).ToArray();
        public IEnumerator<SelectedObject> GetEnumerator() => items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
        public bool AllowNone { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
    }
    public class KeywordCollection : List<string>
    {
        public void Add(string globalName, string localName, string displayName) => Add(globalName);
        public string Default { get; set; }
    }
    public class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        public bool AllowSpaces { get; set; }
        public string DefaultValue { get; set; } = "";
        public bool UseDefaultValue { get; set; }
    }
    public class PromptIntegerOptions : PromptOptions
    {
        public PromptIntegerOptions(string message) : base(message) { }
        public bool AllowNegative { get; set; } = true;
        public bool AllowZero { get; set; } = true;
        public int DefaultValue { get; set; }
        public bool UseDefaultValue { get; set; }
    }
    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }
    }
    public class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message) : base(message) { }
        public PromptKeywordOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords)
        {
            foreach (string k in globalKeywords.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) Keywords.Add(k);
        }
    }
    public class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; } = "Select objects: ";
        public string MessageForRemoval { get; set; }
        public bool SingleOnly { get; set; }
        public bool SinglePickInSpace { get; set; }
        public bool AllowDuplicates { get; set; }
        public bool RejectObjectsOnLockedLayers { get; set; }
    }

    public enum SamplerStatus { OK = 0, NoChange = 1, Cancel = 2 }

    public class JigPromptPointOptions : PromptOptions
    {
        public JigPromptPointOptions(string message) : base(message) { }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }

    public class JigPrompts
    {
        readonly Editor editor;
        internal JigPrompts(Editor editor) { this.editor = editor; }
        public PromptPointResult AcquirePoint(JigPromptPointOptions options) => editor.GetPoint(new PromptPointOptions(options.Message));
    }

    public abstract class Jig
    {
        protected internal abstract SamplerStatus Sampler(JigPrompts prompts);
    }

    public abstract class EntityJig : Jig
    {
        protected EntityJig(Entity entity) { Entity = entity; }
        public Entity Entity { get; }
        protected internal abstract bool Update();
    }

    /// <summary>The command line of the stand-in: there is no mouse in the drawing, so points,
    /// selections (entity handles or ALL), strings and numbers are typed.</summary>
    public class Editor
    {
        readonly Document document;
        internal Editor(Document document) { this.document = document; }
        public Document Document => document;

        public void WriteMessage(string message, params object[] args) => CommandLine.Write(args.Length == 0 ? message : string.Format(message, args));
        public void Regen() { }
        public void UpdateScreen() { }

        string Ask(string message)
        {
            CommandLine.Write(message);
            return CommandLine.ReadLine();
        }

        public PromptResult GetString(PromptStringOptions options)
        {
            string line = Ask(options.Message);
            if (line == null) return new PromptResult(PromptStatus.Cancel, null);
            if (!options.AllowSpaces && line.IndexOf(' ') >= 0) line = line.Substring(0, line.IndexOf(' '));
            if (line == "" && options.UseDefaultValue) line = options.DefaultValue;
            return new PromptResult(PromptStatus.OK, line);
        }
        public PromptResult GetString(string message) => GetString(new PromptStringOptions(message));

        public PromptIntegerResult GetInteger(PromptIntegerOptions options)
        {
            while (true)
            {
                string line = Ask(options.Message);
                if (line == null) return new PromptIntegerResult(PromptStatus.Cancel, 0);
                if (line.Trim() == "")
                {
                    if (options.UseDefaultValue) return new PromptIntegerResult(PromptStatus.OK, options.DefaultValue);
                    if (options.AllowNone) return new PromptIntegerResult(PromptStatus.None, 0);
                }
                else if (int.TryParse(line.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v)
                    && (options.AllowNegative || v >= 0) && (options.AllowZero || v != 0))
                    return new PromptIntegerResult(PromptStatus.OK, v);
                CommandLine.Write("Requires an integer value.\n");
            }
        }
        public PromptIntegerResult GetInteger(string message) => GetInteger(new PromptIntegerOptions(message));

        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            while (true)
            {
                string line = Ask(options.Message);
                if (line == null) return new PromptResult(PromptStatus.Cancel, null);
                line = line.Trim();
                if (line == "" && options.Keywords.Default != null) return new PromptResult(PromptStatus.OK, options.Keywords.Default);
                if (line == "" && options.AllowNone) return new PromptResult(PromptStatus.None, null);
                string match = options.Keywords.FirstOrDefault(k => k.Equals(line, StringComparison.OrdinalIgnoreCase))
                    ?? options.Keywords.FirstOrDefault(k => line != "" && k.StartsWith(line, StringComparison.OrdinalIgnoreCase));
                if (match != null) return new PromptResult(PromptStatus.OK, match);
                CommandLine.Write("Invalid option keyword.\n");
            }
        }

        /// <summary>A point typed as x,y or x,y,z; an empty line or the end of input cancels.</summary>
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            while (true)
            {
                string line = Ask(options.Message);
                if (line == null || line.Trim() == "") return new PromptPointResult(options.AllowNone && line != null ? PromptStatus.None : PromptStatus.Cancel, Point3d.Origin);
                double[] c = line.Split(',').Select(s => double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN).ToArray();
                if ((c.Length == 2 || c.Length == 3) && !c.Any(double.IsNaN))
                    return new PromptPointResult(PromptStatus.OK, new Point3d(c[0], c[1], c.Length == 3 ? c[2] : 0));
                CommandLine.Write("Invalid point.\n");
            }
        }
        public PromptPointResult GetPoint(string message) => GetPoint(new PromptPointOptions(message));

        public PromptSelectionResult GetSelection() => GetSelection(new PromptSelectionOptions());

        /// <summary>Entity handles (hex, as LIST shows them) separated by spaces or commas, or ALL for
        /// everything in model space. An empty line, or nothing found, ends with an error status.</summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options)
        {
            string line = Ask(options.MessageForAdding ?? "Select objects: ");
            if (line == null) return new PromptSelectionResult(PromptStatus.Cancel, null);
            Database db = document.Database;
            BlockTableRecord ms = (BlockTableRecord)db.CurrentSpaceId.Target;
            List<ObjectId> ids = new List<ObjectId>();
            foreach (string word in line.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (word.Equals("ALL", StringComparison.OrdinalIgnoreCase)) ids.AddRange(ms);
                else if (long.TryParse(word, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long h)
                    && ms.Any(id => id.Handle.Value == h)) ids.Add(ms.First(id => id.Handle.Value == h));
                else CommandLine.Write("*Invalid selection* " + word + "\n");
            }
            ids = ids.Distinct().ToList();
            if (options.SingleOnly && ids.Count > 1) ids = ids.Take(1).ToList();
            CommandLine.Write(ids.Count + " found\n");
            return ids.Count == 0 ? new PromptSelectionResult(PromptStatus.Error, null) : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids));
        }

        /// <summary>A drag has no mouse here: the jig's point prompt is answered on the command line.</summary>
        public PromptResult Drag(Jig jig)
        {
            SamplerStatus status = jig.Sampler(new JigPrompts(this));
            if (status == SamplerStatus.Cancel) return new PromptResult(PromptStatus.Cancel, null);
            if (jig is EntityJig ej) ej.Update();
            return new PromptResult(PromptStatus.OK, null);
        }
    }
}
