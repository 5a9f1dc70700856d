// Stand-in for the CAD program's drawing database API (the host is not available here): object
// ids and handles, transactions, symbol tables, the entities the plug-in draws and reads, XData,
// selection-filter matching and grip overrules, with the members the plug-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    /// <summary>
    /// Each object carries an ObjectId that points straight back to it, a Database hands out
    /// handles as tables, records and their entities are registered, and a transaction's GetObject
    /// returns that same live object whatever the open mode, so every change takes effect at once.
    /// </summary>
    public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }
    public enum DxfCode { Start = 0, ExtendedDataAsciiString = 1000, ExtendedDataRegAppName = 1001 }
    public enum LispDataType { Text = 5005 }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
        public override string ToString() => "(" + TypeCode + "," + Value + ")";
    }

    public class ResultBuffer : IEnumerable<TypedValue>, IDisposable
    {
        readonly List<TypedValue> values = new List<TypedValue>();
        public ResultBuffer(params TypedValue[] values) { this.values.AddRange(values); }
        public void Add(TypedValue value) => values.Add(value);
        public TypedValue[] AsArray() => values.ToArray();
        public IEnumerator<TypedValue> GetEnumerator() => values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() { }
    }

    public struct ObjectId
    {
        internal ObjectId(DBObject obj) { Object = obj; }
        internal DBObject Object { get; }
        public static ObjectId Null => new ObjectId(null);
        public bool IsNull => Object == null;
        public static bool operator ==(ObjectId a, ObjectId b) => a.Object == b.Object;
        public static bool operator !=(ObjectId a, ObjectId b) => a.Object != b.Object;
        public override bool Equals(object o) => o is ObjectId id && id == this;
        public override int GetHashCode() => Object == null ? 0 : Object.GetHashCode();
        public override string ToString() => "(" + (Object == null ? "0" : Object.Handle) + ")";
    }

    public class DBObject : RXObject, IDisposable
    {
        ResultBuffer xdata;
        internal long handle;
        internal DBObject() { ObjectId = new ObjectId(this); }
        public ObjectId ObjectId { get; private set; }
        public Database Database { get; private set; }
        internal string Handle => handle.ToString("X");
        public bool IsErased { get; private set; }

        public ResultBuffer XData
        {
            get => xdata == null ? null : new ResultBuffer(xdata.AsArray());
            set => xdata = value == null ? null : new ResultBuffer(value.AsArray());
        }

        internal void Register(Database db)
        {
            if (Database != null) return;
            Database = db;
            handle = db.NextHandle();
            foreach (var child in Children) child.Register(db);
        }

        internal virtual IEnumerable<DBObject> Children => Enumerable.Empty<DBObject>();
        internal bool HasXDataOf(string app) => xdata != null && xdata.Any(v => v.TypeCode == 1001 && app.Equals(v.Value as string, StringComparison.OrdinalIgnoreCase));

        public void Dispose() { }
        public void Erase() => IsErased = true;
        /// <summary>
        /// UpgradeOpen does nothing here: the host makes an object opened for read writable with it
        /// and refuses writes without it, while this stub accepts writes in any mode.
        /// </summary>
        public void UpgradeOpen() { }

        /// <summary>A deep copy that belongs to no drawing.</summary>
        public virtual object Clone()
        {
            var copy = (DBObject)MemberwiseClone();
            copy.ObjectId = new ObjectId(copy);
            copy.Database = null;
            copy.handle = 0;
            copy.XData = XData;
            copy.CopyLists();
            return copy;
        }

        protected virtual void CopyLists() { }
    }

    public abstract class Entity : DBObject
    {
        internal abstract string DxfName { get; }
        public virtual void TransformBy(Matrix3d transform) { }
        /// <summary>
        /// Only DBText overrides this, so any other entity throws InvalidOperationException here,
        /// while the host computes extents for entities with geometry.
        /// </summary>
        public virtual Extents3d GeometricExtents => throw new InvalidOperationException("no extents");
        /// <summary>
        /// The database is ignored, so entities keep this stub's defaults, where the host sets the
        /// drawing's current layer, color, linetype and other properties.
        /// </summary>
        public void SetDatabaseDefaults(Database db) { }
        internal virtual string Describe() => DxfName;
    }

    public class Circle : Entity
    {
        internal override string DxfName => "CIRCLE";
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public override void TransformBy(Matrix3d m)
        {
            Radius *= Vector3d.XAxis.TransformBy(m).Length;
            Center = Center.TransformBy(m);
        }
        internal override string Describe() => "CIRCLE center " + Center + " radius " + Radius.ToString(CultureInfo.InvariantCulture);
    }

    public class Polyline : Entity
    {
        List<Point3d> vertices = new List<Point3d>();
        internal override string DxfName => "LWPOLYLINE";
        internal void AddVertex(Point3d p) => vertices.Add(p);
        public int NumberOfVertices => vertices.Count;
        public Point3d GetPoint3dAt(int index) => vertices[index];
        public override void TransformBy(Matrix3d m) => vertices = vertices.Select(p => p.TransformBy(m)).ToList();
        protected override void CopyLists() => vertices = new List<Point3d>(vertices);
        internal override string Describe() => "LWPOLYLINE " + string.Join(" ", vertices);
    }

    public class Line : Entity
    {
        internal override string DxfName => "LINE";
        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public override void TransformBy(Matrix3d m)
        {
            StartPoint = StartPoint.TransformBy(m);
            EndPoint = EndPoint.TransformBy(m);
            Normal = Normal.TransformBy(m).GetNormal();
        }
        internal override string Describe() => "LINE " + StartPoint + " " + EndPoint;
    }

    public class Leader : Entity
    {
        List<Point3d> vertices = new List<Point3d>();
        internal override string DxfName => "LEADER";
        public Vector3d Normal { get; private set; } = Vector3d.ZAxis;
        public double Dimasz { get; set; }
        public ObjectId Dimldrblk { get; set; }
        public int NumVertices => vertices.Count;
        public void AppendVertex(Point3d p) => vertices.Add(p);
        public Point3d VertexAt(int index) => vertices[index];
        public void SetVertexAt(int index, Point3d p) => vertices[index] = p;
        public void SetPlane(Plane plane) => Normal = plane.Normal;
        /// <summary>
        /// Only the arrow size and arrow block are copied from the style, where the host applies
        /// all of the style's dimension settings to the leader.
        /// </summary>
        public void SetDimstyleData(DimStyleTableRecord style)
        {
            Dimasz = style.Dimasz;
            Dimldrblk = style.Dimldrblk;
        }
        public override void TransformBy(Matrix3d m)
        {
            vertices = vertices.Select(p => p.TransformBy(m)).ToList();
            Normal = Normal.TransformBy(m).GetNormal();
        }
        protected override void CopyLists() => vertices = new List<Point3d>(vertices);
        internal override string Describe() => "LEADER " + string.Join(" ", vertices) + " arrow " +
            (Dimldrblk.IsNull ? "closed filled" : ((BlockTableRecord)Dimldrblk.Object).Name) + " size " + Dimasz.ToString(CultureInfo.InvariantCulture);
    }

    public class DBText : Entity
    {
        internal override string DxfName => "TEXT";
        public Point3d Position { get; set; }
        public double Height { get; set; } = 1;
        public double WidthFactor { get; set; } = 1;
        public double Rotation { get; set; }
        public Vector3d Normal { get; set; } = Vector3d.ZAxis;
        public string TextString { get; set; } = "";
        public ObjectId TextStyleId { get; set; }

        Vector3d Direction => Matrix3d.OcsXAxis(Normal).RotateBy(Rotation, Normal);

        public override void TransformBy(Matrix3d m)
        {
            var direction = Direction.TransformBy(m);
            Position = Position.TransformBy(m);
            Height *= direction.Length;
            Normal = Normal.TransformBy(m).GetNormal();
            Rotation = Matrix3d.OcsXAxis(Normal).GetAngleTo(direction, Normal);
        }

        /// <summary>No font rendering: each character is one height wide, times the width factor.</summary>
        public override Extents3d GeometricExtents
        {
            get
            {
                var along = Direction * (TextString.Length * Height * WidthFactor);
                var up = Normal.CrossProduct(Direction).GetNormal() * Height;
                var corners = new[] { Position, Position + along, Position + up, Position + along + up };
                return new Extents3d(new Point3d(corners.Min(p => p.X), corners.Min(p => p.Y), corners.Min(p => p.Z)),
                    new Point3d(corners.Max(p => p.X), corners.Max(p => p.Y), corners.Max(p => p.Z)));
            }
        }

        internal override string Describe() => string.Format(CultureInfo.InvariantCulture, "TEXT \"{0}\" at {1} height {2} width {3} rotation {4} style {5}",
            TextString, Position, Height, WidthFactor, Rotation, TextStyleId.IsNull ? "" : ((SymbolTableRecord)TextStyleId.Object).Name);
    }

    public class BlockReference : Entity
    {
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            BlockTransform = Matrix3d.Displacement(position - Point3d.Origin);
            BlockTableRecord = blockTableRecord;
        }
        internal override string DxfName => "INSERT";
        public ObjectId BlockTableRecord { get; }
        public Matrix3d BlockTransform { get; private set; }
        public Point3d Position
        {
            get => BlockTransform.CoordinateSystem3d.Origin;
            set => BlockTransform = Matrix3d.Displacement(value - Position) * BlockTransform;
        }
        public override void TransformBy(Matrix3d m) => BlockTransform = m * BlockTransform;
        internal override string Describe() => "INSERT " + Position + " block " + ((BlockTableRecord)BlockTableRecord.Object).Name;
    }

    public class DimStyleTableRecord : SymbolTableRecord
    {
        public double Dimasz { get; set; }
        public ObjectId Dimldrblk { get; set; }
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public static readonly string ModelSpace = "*Model_Space";
        public static readonly string PaperSpace = "*Paper_Space";
        List<Entity> entities = new List<Entity>();

        public ObjectId AppendEntity(Entity entity)
        {
            entities.Add(entity);
            if (Database != null) entity.Register(Database);
            return entity.ObjectId;
        }

        internal IEnumerable<Entity> Entities => entities.Where(e => !e.IsErased);
        internal override IEnumerable<DBObject> Children => entities;
        protected override void CopyLists() => entities = entities.Select(e => (Entity)e.Clone()).ToList();
        public IEnumerator<ObjectId> GetEnumerator() => Entities.Select(e => e.ObjectId).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TextStyleTableRecord : SymbolTableRecord
    {
        public double XScale { get; set; } = 1;
    }

    public class RegAppTableRecord : SymbolTableRecord { }

    public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        readonly List<SymbolTableRecord> records = new List<SymbolTableRecord>();
        int anonymous;

        SymbolTableRecord Find(string name) =>
            records.FirstOrDefault(r => !r.IsErased && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));

        public bool Has(string name) => Find(name) != null;

        /// <summary>
        /// A missing name throws KeyNotFoundException in this stub, while the host throws its own
        /// runtime exception.
        /// </summary>
        public ObjectId this[string name] => (Find(name) ?? throw new KeyNotFoundException("no record named " + name)).ObjectId;

        /// <summary>A record named "*U" gets a new unique anonymous name.</summary>
        public ObjectId Add(SymbolTableRecord record)
        {
            if (record.Name == "*U") record.Name = "*U" + (++anonymous);
            if (Has(record.Name)) throw new ArgumentException("duplicate record name " + record.Name);
            records.Add(record);
            record.Register(Database);
            return record.ObjectId;
        }

        public IEnumerator<ObjectId> GetEnumerator() => records.Where(r => !r.IsErased).Select(r => r.ObjectId).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BlockTable : SymbolTable { }
    public class TextStyleTable : SymbolTable { }
    public class RegAppTable : SymbolTable { }

    public class Database
    {
        long lastHandle;
        readonly BlockTable blockTable = new BlockTable();
        readonly TextStyleTable textStyleTable = new TextStyleTable();
        readonly RegAppTable regAppTable = new RegAppTable();

        public Database()
        {
            TransactionManager = new TransactionManager();
            foreach (var table in new SymbolTable[] { blockTable, textStyleTable, regAppTable }) table.Register(this);
            blockTable.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            blockTable.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            textStyleTable.Add(new TextStyleTableRecord { Name = "Standard" });
            DimstyleData = new DimStyleTableRecord { Name = "Standard", Dimasz = 2.5 };
        }

        internal long NextHandle() => ++lastHandle;
        public TransactionManager TransactionManager { get; }
        public ObjectId BlockTableId => blockTable.ObjectId;
        public ObjectId TextStyleTableId => textStyleTable.ObjectId;
        public ObjectId RegAppTableId => regAppTable.ObjectId;
        public bool TileMode { get; set; } = true;
        public DimStyleTableRecord DimstyleData { get; }

        internal BlockTable Blocks => blockTable;
        internal TextStyleTable TextStyles => textStyleTable;
        internal BlockTableRecord CurrentSpace => (BlockTableRecord)blockTable[TileMode ? BlockTableRecord.ModelSpace : BlockTableRecord.PaperSpace].Object;
    }

    public static class HostApplicationServices
    {
        public static Database WorkingDatabase { get; set; }
    }

    public class TransactionManager
    {
        internal readonly Stack<Transaction> open = new Stack<Transaction>();
        public Transaction StartTransaction()
        {
            var transaction = new Transaction(this);
            open.Push(transaction);
            return transaction;
        }
        public Transaction TopTransaction => open.Count == 0 ? null : open.Peek();
    }

    public class Transaction : IDisposable
    {
        readonly TransactionManager manager;
        internal Transaction(TransactionManager manager) { this.manager = manager; }

        /// <summary>
        /// The mode is ignored and the live object is returned, so nothing records which objects
        /// were opened for write.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            if (id.IsNull) throw new ArgumentException("null object id");
            if (id.Object.IsErased) throw new InvalidOperationException("object " + id + " was erased");
            return id.Object;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }
        /// <summary>
        /// Commit and Dispose neither save nor undo anything, since changes already stand;
        /// disposing without Commit keeps them here, where the host rolls them back.
        /// </summary>
        public void Commit() { }
        public void Dispose()
        {
            if (manager.open.Count > 0 && manager.open.Peek() == this) manager.open.Pop();
        }
    }

    public enum GetGripPointsFlags { GripPointsOnly = 1 }
    public enum MoveGripPointsFlags { Polar = 1 }
    public enum GripStatus { GripsDone = 0, GripsToBeDeleted = 1, GripAbort = 3 }
    public class GripData
    {
        public Point3d GripPoint { get; set; }
    }

    public class GripDataCollection : List<GripData> { }

    public class Overrule : RXObject
    {
        static readonly List<(RXClass Class, Overrule Overrule)> registered = new List<(RXClass, Overrule)>();
        string xdataFilter;

        public static bool Overruling { get; set; }
        public static void AddOverrule(RXClass target, Overrule overrule, bool addAtHead)
        {
            if (addAtHead) registered.Insert(0, (target, overrule)); else registered.Add((target, overrule));
        }
        public static void RemoveOverrule(RXClass target, Overrule overrule) => registered.Remove((target, overrule));
        public void SetXDataFilter(string appName) => xdataFilter = appName;

        /// <summary>The first registered overrule of type T that applies to this entity, if overruling is on.</summary>
        internal static T Find<T>(Entity entity) where T : Overrule =>
            !Overruling ? null : registered.Where(r => r.Class.Type.IsInstanceOfType(entity)).Select(r => r.Overrule).OfType<T>()
                .FirstOrDefault(o => o.xdataFilter == null || entity.HasXDataOf(o.xdataFilter));
    }

    /// <summary>
    /// The base behaviour: a block reference has one grip, its position, and moves by the offset. The grip-data forms,
    /// which the host calls, hand on to the point forms.
    /// </summary>
    public class GripOverrule : Overrule
    {
        public virtual void GetGripPoints(Entity entity, GripDataCollection grips, double curViewUnitSize, int gripSize, Vector3d curViewDir, GetGripPointsFlags bitFlags)
        {
            var points = new Point3dCollection();
            GetGripPoints(entity, points, new IntegerCollection(), new IntegerCollection());
            grips.AddRange(points.Select(p => new GripData { GripPoint = p }));
        }

        public virtual void GetGripPoints(Entity entity, Point3dCollection gripPoints, IntegerCollection snapModes, IntegerCollection geometryIds)
        {
            if (entity is BlockReference reference) gripPoints.Add(reference.Position);
        }

        public virtual void MoveGripPointsAt(Entity entity, GripDataCollection grips, Vector3d offset, MoveGripPointsFlags bitFlags)
        {
            var indices = new IntegerCollection();
            indices.AddRange(Enumerable.Range(0, grips.Count));
            MoveGripPointsAt(entity, indices, offset);
        }

        public virtual void MoveGripPointsAt(Entity entity, IntegerCollection indices, Vector3d offset)
        {
            if (entity is BlockReference) entity.TransformBy(Matrix3d.Displacement(offset));
        }

        public virtual void OnGripStatusChanged(Entity entity, GripStatus status) { }
    }
}
