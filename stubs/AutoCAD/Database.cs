// Stand-in for AutoCAD's drawing database (Autodesk.AutoCAD.DatabaseServices), not AutoCAD
// itself: objects live in memory, keyed by handle, and transactions undo what they added when
// they end without a commit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    using ErrorStatus = Autodesk.AutoCAD.Runtime.ErrorStatus;
    using AcException = Autodesk.AutoCAD.Runtime.Exception;

    public enum OpenMode { ForRead = 0, ForWrite = 1 }

    public struct Handle
    {
        public Handle(long value) { Value = value; }
        public long Value { get; }
        public override string ToString() => Value.ToString("X");
    }

    public struct ObjectId : IEquatable<ObjectId>
    {
        internal readonly DBObject Target;
        internal ObjectId(DBObject target) { Target = target; }
        public static ObjectId Null => default(ObjectId);
        public bool IsErased => Target != null && Target.IsErased;
        public Database Database => Target?.Database;
        public Handle Handle => Target == null ? default(Handle) : Target.Handle;
        public DBObject GetObject(OpenMode mode) => Database.TransactionManager.GetObject(this, mode);
        public bool Equals(ObjectId other) => ReferenceEquals(Target, other.Target);
        public override bool Equals(object obj) => obj is ObjectId id && Equals(id);
        public override int GetHashCode() => Target == null ? 0 : Target.GetHashCode();
        public static bool operator ==(ObjectId a, ObjectId b) => a.Equals(b);
        public static bool operator !=(ObjectId a, ObjectId b) => !a.Equals(b);
        public override string ToString() => "(" + Handle + ")";
    }

    public class ObjectIdCollection : List<ObjectId>
    {
        public ObjectIdCollection() { }
    }

    public class DBObjectCollection : List<DBObject>
    {
    }

    public abstract class DBObject : IDisposable
    {
        internal readonly List<DBObject> Children = new List<DBObject>();
        public Database Database { get; internal set; }
        public Handle Handle { get; internal set; }
        public ObjectId ObjectId => Database == null ? ObjectId.Null : new ObjectId(this);
        internal DBObject Owner { get; set; }
        public bool IsErased { get; private set; }
        /// <summary>Objects are always writable here; only opening for write checks a locked layer.</summary>
        public void UpgradeOpen() { }
        public void Erase() => Erase(true);
        public void Erase(bool erasing)
        {
            IsErased = erasing;
            foreach (DBObject child in Children) child.Erase(erasing);
        }

        ResultBuffer xdata;
        /// <summary>Extended data: each application's group starts with its registered name (1001).</summary>
        public ResultBuffer XData
        {
            get => xdata == null ? null : new ResultBuffer(xdata.AsArray());
            set
            {
                foreach (TypedValue tv in value)
                    if (tv.TypeCode == (short)DxfCode.ExtendedDataRegAppName && Database != null)
                    {
                        RegAppTable apps = (RegAppTable)Database.RegAppTableId.Target;
                        if (!apps.Has((string)tv.Value)) throw new AcException(ErrorStatus.KeyNotFound, "eRegappIdNotFound: " + tv.Value);
                    }
                // The whole extended data is replaced here; AutoCAD replaces only the groups of
                // the applications named in the buffer and keeps those of other applications.
                xdata = new ResultBuffer(value.AsArray());
            }
        }
        /// <summary>
        /// Does nothing here; in AutoCAD, disposing an object that is not in a database frees it.
        /// </summary>
        public void Dispose() { }
        internal string TypeName => GetType().Name;
    }

    public class Database
    {
        long nextHandle = 0x20;

        internal Database()
        {
            TransactionManager = new TransactionManager(this);
            BlockTable blocks = new BlockTable();
            Register(blocks, null);
            BlockTableId = blocks.ObjectId;
            LayerTable layers = new LayerTable();
            Register(layers, null);
            LayerTableId = layers.ObjectId;
            RegAppTable apps = new RegAppTable();
            Register(apps, null);
            RegAppTableId = apps.ObjectId;
            blocks.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            blocks.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            layers.Add(new LayerTableRecord { Name = "0" });
            apps.Add(new RegAppTableRecord { Name = "ACAD" });
        }

        public TransactionManager TransactionManager { get; }
        public ObjectId BlockTableId { get; }
        public ObjectId LayerTableId { get; }
        public ObjectId RegAppTableId { get; }
        /// <summary>The current text style; the stand-in keeps no text style table.</summary>
        public ObjectId Textstyle { get; set; }
        internal ObjectId CurrentSpaceId => ((BlockTable)BlockTableId.Target)[BlockTableRecord.ModelSpace];

        /// <summary>Gives the object a handle in this database, under an owner, and records it with
        /// the open transaction so that an abort takes it out again.</summary>
        internal ObjectId Register(DBObject obj, DBObject owner)
        {
            if (obj.Database == this && !obj.IsErased) throw new AcException(ErrorStatus.InvalidInput, "eAlreadyInDb");
            obj.Database = this;
            obj.Handle = new Handle(nextHandle++);
            obj.Owner = owner;
            owner?.Children.Add(obj);
            TransactionManager.TopTransaction?.Created.Add(obj);
            return obj.ObjectId;
        }

        internal void Unregister(DBObject obj)
        {
            obj.Owner?.Children.Remove(obj);
            obj.Erase();
            obj.Database = null;
        }
    }

    public class TransactionManager
    {
        readonly Database db;
        internal readonly Stack<Transaction> Open = new Stack<Transaction>();
        internal TransactionManager(Database db) { this.db = db; }
        public Transaction StartTransaction()
        {
            Transaction tr = new Transaction(this);
            Open.Push(tr);
            return tr;
        }
        public Transaction TopTransaction => Open.Count == 0 ? null : Open.Peek();
        public DBObject GetObject(ObjectId id, OpenMode mode) => GetObject(id, mode, false);
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            if (id.Target == null) throw new AcException(ErrorStatus.NullObjectId, "eNullObjectId");
            if (id.IsErased && !openErased) throw new AcException(ErrorStatus.WasErased, "eWasErased");
            if (mode == OpenMode.ForWrite && id.Target is Entity e && id.Database.LayerTableId.Target is LayerTable layers && layers.Has(e.Layer) && ((LayerTableRecord)layers[e.Layer].Target).IsLocked)
                throw new AcException(ErrorStatus.OnLockedLayer, "eOnLockedLayer");
            return id.Target;
        }
    }

    /// <summary>Objects are live in memory; a transaction keeps the ones added while it is the top
    /// one. A nested commit hands them to the outer one; an end without a commit removes them.</summary>
    public class Transaction : IDisposable
    {
        readonly TransactionManager manager;
        internal readonly List<DBObject> Created = new List<DBObject>();
        bool ended;
        internal Transaction(TransactionManager manager) { this.manager = manager; }
        public TransactionManager TransactionManager => manager;

        public DBObject GetObject(ObjectId id, OpenMode mode) => manager.GetObject(id, mode, false);
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) => manager.GetObject(id, mode, openErased);
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayers) => manager.GetObject(id, forceOpenOnLockedLayers ? OpenMode.ForRead : mode, openErased);

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (obj.Database == null) throw new AcException(ErrorStatus.InvalidInput, "eNoDatabase: the object must be added to the database first");
            if (!add) obj.Database.Unregister(obj);
        }

        public void Commit() => End(true);
        public void Abort() => End(false);

        void End(bool commit)
        {
            if (ended) return;
            if (manager.TopTransaction != this) throw new AcException(ErrorStatus.InvalidInput, "eNotTopTransaction");
            ended = true;
            manager.Open.Pop();
            Transaction outer = manager.TopTransaction;
            if (commit)
            {
                if (outer != null) outer.Created.AddRange(Created);
            }
            else
            {
                // Only objects added under this transaction are taken out; changes to objects that
                // already existed stay, whereas an AutoCAD abort undoes them too.
                for (int i = Created.Count - 1; i >= 0; i--)
                    if (Created[i].Database != null) Created[i].Database.Unregister(Created[i]);
            }
            Created.Clear();
        }

        public void Dispose() => End(false);
    }

    public class HostApplicationServices
    {
        public static HostApplicationServices Current { get; } = new HostApplicationServices();
    }

    public static class SymbolUtilityServices
    {
        const string Forbidden = "<>/\\\":;?*|,=`";
        public static void ValidateSymbolName(string name, bool allowVerticalBar)
        {
            if (string.IsNullOrEmpty(name) || name.Trim() != name || name.Any(c => Forbidden.IndexOf(c) >= 0 && !(allowVerticalBar && c == '|')))
                throw new AcException(ErrorStatus.InvalidSymbolTableName, "eInvalidSymbolTableName: " + name);
        }
    }

    public enum DxfCode : short { ExtendedDataAsciiString = 1000, ExtendedDataRegAppName = 1001 }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
        public override string ToString() => "(" + TypeCode + "," + Value + ")";
    }

    public sealed class ResultBuffer : IEnumerable<TypedValue>, IDisposable
    {
        readonly List<TypedValue> values = new List<TypedValue>();
        public ResultBuffer(params TypedValue[] values) { this.values.AddRange(values); }
        public TypedValue[] AsArray() => values.ToArray();
        public IEnumerator<TypedValue> GetEnumerator() => values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() { }
    }
}
