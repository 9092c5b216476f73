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
    public enum PromptStatus { OK = 5100, Cancel = -5002, Error = -5001 }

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
        public IEnumerator<SelectedObject> GetEnumerator() => items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
    }
    public class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        /// <summary>Without it the answer ends at its first space, as AutoCAD's space ends the input.</summary>
        public bool AllowSpaces { get; set; }
    }
    public class PromptIntegerOptions : PromptOptions
    {
        public PromptIntegerOptions(string message) : base(message) { }
    }
    public class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string messageAndKeywords, string globalKeywords) : base(messageAndKeywords)
        {
            Keywords = globalKeywords.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }
        internal List<string> Keywords { get; }
    }
    public class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; } = "Select objects: ";
    }

    public enum SamplerStatus { OK = 0, NoChange = 1, Cancel = 2 }

    public class JigPromptPointOptions : PromptOptions
    {
        public JigPromptPointOptions(string message) : base(message) { }
    }

    public class JigPrompts
    {
        readonly Editor editor;
        internal JigPrompts(Editor editor) { this.editor = editor; }
        public PromptPointResult AcquirePoint(JigPromptPointOptions options) => editor.GetPoint(options.Message);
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
            return new PromptResult(PromptStatus.OK, line);
        }

        public PromptIntegerResult GetInteger(PromptIntegerOptions options)
        {
            while (true)
            {
                string line = Ask(options.Message);
                if (line == null) return new PromptIntegerResult(PromptStatus.Cancel, 0);
                if (int.TryParse(line.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v)) return new PromptIntegerResult(PromptStatus.OK, v);
                CommandLine.Write("Requires an integer value.\n");
            }
        }

        /// <summary>A keyword typed whole or by its start, in any case.</summary>
        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            while (true)
            {
                string line = Ask(options.Message);
                if (line == null) return new PromptResult(PromptStatus.Cancel, null);
                line = line.Trim();
                string match = options.Keywords.FirstOrDefault(k => k.Equals(line, StringComparison.OrdinalIgnoreCase))
                    ?? options.Keywords.FirstOrDefault(k => line != "" && k.StartsWith(line, StringComparison.OrdinalIgnoreCase));
                if (match != null) return new PromptResult(PromptStatus.OK, match);
                CommandLine.Write("Invalid option keyword.\n");
            }
        }

        /// <summary>A point typed as x,y or x,y,z; an empty line or the end of input cancels.</summary>
        public PromptPointResult GetPoint(string message)
        {
            while (true)
            {
                string line = Ask(message);
                if (line == null || line.Trim() == "") return new PromptPointResult(PromptStatus.Cancel, Point3d.Origin);
                double[] c = line.Split(',').Select(s => double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN).ToArray();
                if ((c.Length == 2 || c.Length == 3) && !c.Any(double.IsNaN))
                    return new PromptPointResult(PromptStatus.OK, new Point3d(c[0], c[1], c.Length == 3 ? c[2] : 0));
                CommandLine.Write("Invalid point.\n");
            }
        }

        public PromptSelectionResult GetSelection() => GetSelection(new PromptSelectionOptions());

        /// <summary>Entity handles (hex, as LIST shows them) separated by spaces or commas, or ALL for
        /// everything in model space. An empty line, or nothing found, ends with an error status.</summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options)
        {
            string line = Ask(options.MessageForAdding);
            if (line == null) return new PromptSelectionResult(PromptStatus.Cancel, null);
            BlockTableRecord ms = (BlockTableRecord)document.Database.CurrentSpaceId.GetObject(OpenMode.ForRead);
            List<ObjectId> ids = new List<ObjectId>();
            foreach (string word in line.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (word.Equals("ALL", StringComparison.OrdinalIgnoreCase)) ids.AddRange(ms);
                else if (long.TryParse(word, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long h)
                    && ms.Any(id => id.Handle.Value == h)) ids.Add(ms.First(id => id.Handle.Value == h));
                else CommandLine.Write("*Invalid selection* " + word + "\n");
            }
            ids = ids.Distinct().ToList();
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
