// Stand-in for the CAD program's application, document, runtime and graphics API (the host is not
// available here): system variables, modal dialogs, help, command registration, classes for
// overrules and a jig's drawing call, with the members the plug-in calls.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ZwSoft.ZwCAD.Runtime
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }

    public class RXObject
    {
        public static RXClass GetClass(Type type) => new RXClass(type);
    }

    public class RXClass
    {
        internal RXClass(Type type) { Type = type; }
        internal Type Type { get; }
        public override bool Equals(object o) => o is RXClass c && c.Type == Type;
        public override int GetHashCode() => Type.GetHashCode();
    }
}

namespace ZwSoft.ZwCAD.GraphicsInterface
{
    /// <summary>No renderer: drawing an entity draws nothing.</summary>
    public class WorldGeometry
    {
        public bool Draw(Entity entity) => true;
    }

    public class WorldDraw
    {
        public WorldGeometry Geometry { get; } = new WorldGeometry();
    }
}

namespace ZwSoft.ZwCAD.ApplicationServices
{
    public class Document
    {
        internal Document(Database database)
        {
            Database = database;
            Editor = new Editor(this);
        }
        public Database Database { get; }
        public Editor Editor { get; }
        public IDisposable LockDocument() => new Lock();
        class Lock : IDisposable { public void Dispose() { } }
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; internal set; }
        public Document GetDocument(Database db) => MdiActiveDocument.Database == db ? MdiActiveDocument : null;
    }

    public static class Application
    {
        /// <summary>System variables with the types the host gives them; a value set is converted to that type.</summary>
        static readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        /// <summary>Opens a new empty drawing and makes it the active one.</summary>
        internal static Document NewDrawing()
        {
            variables.Clear();
            variables["CMDECHO"] = (short)1;
            variables["UCSNAME"] = "";
            variables["DIMBLK"] = "";
            variables["CVPORT"] = (short)2;
            var document = new Document(new Database());
            DocumentManager.MdiActiveDocument = document;
            HostApplicationServices.WorkingDatabase = document.Database;
            return document;
        }

        public static object GetSystemVariable(string name) =>
            variables.TryGetValue(name, out var value) ? value : throw new ArgumentException("unknown system variable " + name);

        public static void SetSystemVariable(string name, object value)
        {
            variables[name] = Convert.ChangeType(value, GetSystemVariable(name).GetType());
            var blockName = value as string;
            var blocks = DocumentManager.MdiActiveDocument.Database.Blocks;
            if (name.Equals("DIMBLK", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(blockName) && !blocks.Has(blockName))
                blocks.Add(new BlockTableRecord { Name = blockName });
        }

        public static DialogResult ShowModalDialog(Form form) => form.ShowDialog();

        /// <summary>The help viewer is not rebuilt: the topic is printed on the command line.</summary>
        public static void InvokeHelp(string helpFile, string topic) => Console.WriteLine("Help: " + topic);
    }
}
