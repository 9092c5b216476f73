// Stand-in for AutoCAD's symbol tables and blocks (Autodesk.AutoCAD.DatabaseServices), not
// AutoCAD itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    using ErrorStatus = Autodesk.AutoCAD.Runtime.ErrorStatus;
    using AcException = Autodesk.AutoCAD.Runtime.Exception;

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    /// <summary>Records by name, compared without case as AutoCAD does.</summary>
    public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        IEnumerable<SymbolTableRecord> Records => Children.OfType<SymbolTableRecord>().Where(r => !r.IsErased);
        public bool Has(string name) => Records.Any(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
        public ObjectId this[string name]
        {
            get
            {
                SymbolTableRecord rec = Records.FirstOrDefault(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));
                if (rec == null) throw new AcException(ErrorStatus.KeyNotFound, "eKeyNotFound: " + name);
                return rec.ObjectId;
            }
        }
        public ObjectId Add(SymbolTableRecord record)
        {
            if (Has(record.Name)) throw new AcException(ErrorStatus.DuplicateKey, "eDuplicateRecordName: " + record.Name);
            return Database.Register(record, this);
        }
        public IEnumerator<ObjectId> GetEnumerator() => Records.Select(r => r.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BlockTable : SymbolTable { }
    public class LayerTable : SymbolTable { }
    public class RegAppTable : SymbolTable { }
    public class RegAppTableRecord : SymbolTableRecord { }

    public class LayerTableRecord : SymbolTableRecord { public bool IsLocked { get; set; } }

    public enum UnitsValue { Undefined = 0, Millimeters = 4 }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";
        public bool Explodable { get; set; } = true;
        public bool IsLayout => Name.StartsWith("*", StringComparison.Ordinal);
        internal IEnumerable<Entity> Entities => Children.OfType<Entity>().Where(e => !e.IsErased);

        public ObjectId AppendEntity(Entity entity)
        {
            if (entity.Layer == null) entity.Layer = "0";
            return Database.Register(entity, this);
        }

        /// <summary>The live block references that show this block.</summary>
        public ObjectIdCollection GetBlockReferenceIds(bool directOnly, bool forceValidity)
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            BlockTable table = (BlockTable)Owner;
            foreach (BlockTableRecord btr in table.Children.OfType<BlockTableRecord>().Where(b => !b.IsErased))
                foreach (BlockReference br in btr.Entities.OfType<BlockReference>())
                    if (br.BlockTableRecord == ObjectId) ids.Add(br.ObjectId);
            return ids;
        }

        public IEnumerator<ObjectId> GetEnumerator() => Entities.Select(e => e.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
