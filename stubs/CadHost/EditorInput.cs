// Stand-in for the CAD program's editor API (the host is not available here): prompts answered on
// the command line, selection by handle or "all" through a filter, jigs and the UCS, with the
// members the plug-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.GraphicsInterface;

namespace ZwSoft.ZwCAD.EditorInput
{
    /// <summary>
    /// Prompts read typed lines through Read, which turns escape, empty input and keywords into
    /// statuses and leaves the rest to a parser chosen by each prompt kind. Selection matches
    /// handles or "all" against the current space and then a SelectionFilter. Drag loops a jig's
    /// Sampler before a single WorldDraw.
    /// </summary>
    public enum PromptStatus { None = 5000, OK = 5100, Keyword = -5005, Cancel = -5002, Error = -5001 }
    public enum SamplerStatus { OK = 0, NoChange = 1, Cancel = 2 }
    public enum CursorType { NotSpecified = 0 }
    [Flags]
    public enum UserInputControls { Accept3dCoordinates = 0x80, NoZeroResponseAccepted = 0x2, NoNegativeResponseAccepted = 0x4 }

    public class KeywordCollection
    {
        readonly List<(string Global, string Local, string Display)> keywords = new List<(string, string, string)>();
        public void Add(string globalName, string localName, string displayName) => keywords.Add((globalName, localName, displayName));
        public string Default { get; set; }
        internal string Display => keywords.Count == 0 ? "" : " [" + string.Join("/", keywords.Select(k => k.Display)) + "]";

        /// <summary>The global name of the keyword typed by its global or local name, any case, with or without a leading "_".</summary>
        internal string Match(string typed)
        {
            typed = typed.TrimStart('_');
            return keywords.FirstOrDefault(k => typed.Equals(k.Global, StringComparison.OrdinalIgnoreCase)
                || typed.Equals(k.Local, StringComparison.OrdinalIgnoreCase)).Global;
        }
    }

    public class PromptOptions
    {
        public PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public bool AllowNone { get; set; }
    }

    public class PromptPointOptions : PromptOptions { public PromptPointOptions(string message) : base(message) { } }
    public class PromptKeywordOptions : PromptOptions { public PromptKeywordOptions(string message) : base(message) { } }

    public class PromptAngleOptions : PromptOptions
    {
        public PromptAngleOptions(string message) : base(message) { }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
        public bool UseDashedLine { get; set; }
        public bool UseAngleBase { get; set; }
    }

    public class PromptSelectionOptions
    {
        public bool RejectObjectsOnLockedLayers { get; set; }
    }

    public class JigPromptPointOptions : PromptOptions
    {
        public JigPromptPointOptions(string message) : base(message) { }
        public CursorType Cursor { get; set; }
        public UserInputControls UserInputControls { get; set; }
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string text) { Status = status; StringResult = text; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, string text, Point3d value) : base(status, text) { Value = value; }
        public Point3d Value { get; }
    }

    public class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus status, string text, double value) : base(status, text) { Value = value; }
        public double Value { get; }
    }

    public class SelectedObject
    {
        internal SelectedObject(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; }
    }

    public class SelectionSet : IEnumerable<SelectedObject>
    {
        readonly List<SelectedObject> items;
        internal SelectionSet(IEnumerable<Entity> entities) { items = entities.Select(e => new SelectedObject(e.ObjectId)).ToList(); }
        public int Count => items.Count;
        public SelectedObject this[int index] => items[index];
        public IEnumerator<SelectedObject> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value) { Status = status; Value = value; }
        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    /// <summary>Group 0: DXF type name; group -4: "&lt;or" ... "or&gt;" (and "&lt;and" ... "and&gt;"); group 1001: XData application.</summary>
    public class SelectionFilter
    {
        readonly TypedValue[] values;
        public SelectionFilter(TypedValue[] values) { this.values = values; }

        internal bool Matches(Entity entity)
        {
            int i = 0;
            return Group(entity, ref i, false, null);
        }

        /// <summary>
        /// Only groups 0, -4 and 1001 are known, and names compare exactly, while the host's
        /// filters accept many more group codes and wildcard or comma-separated patterns.
        /// </summary>
        bool Group(Entity entity, ref int i, bool any, string end)
        {
            bool result = !any;
            while (i < values.Length)
            {
                var value = values[i++];
                bool match;
                if (value.TypeCode == -4)
                {
                    var op = ((string)value.Value).ToLowerInvariant();
                    if (op == end) break;
                    var name = op.TrimStart('<');
                    match = Group(entity, ref i, name == "or", name + ">");
                }
                else if (value.TypeCode == 0) match = ((string)value.Value).Equals(entity.DxfName, StringComparison.OrdinalIgnoreCase);
                else if (value.TypeCode == 1001) match = entity.HasXDataOf((string)value.Value);
                else throw new NotSupportedException("filter group " + value.TypeCode);
                result = any ? result || match : result && match;
            }
            return result;
        }
    }

    public abstract class Jig
    {
        protected internal abstract SamplerStatus Sampler(JigPrompts prompts);
    }

    public abstract class DrawJig : Jig
    {
        protected internal abstract bool WorldDraw(WorldDraw draw);
    }

    public class JigPrompts
    {
        readonly Editor editor;
        internal JigPrompts(Editor editor) { this.editor = editor; }

        /// <summary>The point is typed in the current UCS and returned in world coordinates.</summary>
        public PromptPointResult AcquirePoint(JigPromptPointOptions options)
        {
            var result = editor.GetPoint(options);
            return new PromptPointResult(result.Status, result.StringResult, result.Value.TransformBy(editor.CurrentUserCoordinateSystem));
        }
    }

    public class Editor
    {
        readonly Document document;
        Matrix3d ucs = Matrix3d.Identity;
        internal Editor(Document document) { this.document = document; }

        /// <summary>Setting the UCS makes it unnamed.</summary>
        public Matrix3d CurrentUserCoordinateSystem
        {
            get => ucs;
            set => SetUcs(value, "");
        }

        internal void SetUcs(Matrix3d value, string name)
        {
            ucs = value;
            Application.SetSystemVariable("UCSNAME", name);
        }

        public void UpdateScreen() { }
        /// <summary>
        /// Leading newlines are dropped and a line break is added after the text, where the host
        /// writes the message as given.
        /// </summary>
        public void WriteMessage(string message) => Console.WriteLine(message.TrimStart('\n'));

        /// <summary>
        /// Reads lines until one is an answer: "esc" or end of input cancels; empty gives the default keyword, else None where
        /// allowed; a keyword gives its global name; else the parse decides, and a refused line asks again.
        /// </summary>
        internal PromptStatus Read(PromptOptions options, Func<string, bool> parse, PromptStatus keywordStatus, out string text)
        {
            while (true)
            {
                text = CadHost.Input.ReadLine(options.Message + options.Keywords.Display + ": ");
                if (text == null || CadHost.Input.IsEscape(text)) return PromptStatus.Cancel;
                text = text.Trim();
                if (text.Length == 0 && options.Keywords.Default != null) text = options.Keywords.Default;
                else if (text.Length == 0 && options.AllowNone) return PromptStatus.None;
                var keyword = text.Length == 0 ? null : options.Keywords.Match(text);
                if (keyword != null)
                {
                    text = keyword;
                    return keywordStatus;
                }
                if (text.Length > 0 && parse(text)) return PromptStatus.OK;
                Console.WriteLine("Invalid input.");
            }
        }

        static double[] Numbers(string text)
        {
            var parts = text.Split(',');
            var numbers = new double[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])) return null;
            return numbers;
        }

        /// <summary>A point typed x,y or x,y,z in the current UCS, returned in UCS coordinates.</summary>
        public PromptPointResult GetPoint(PromptPointOptions options) => GetPoint((PromptOptions)options);

        internal PromptPointResult GetPoint(PromptOptions options)
        {
            double[] n = null;
            var status = Read(options, t => (n = Numbers(t)) != null && (n.Length == 2 || n.Length == 3), PromptStatus.Keyword, out var text);
            var point = status == PromptStatus.OK ? new Point3d(n[0], n[1], n.Length == 3 ? n[2] : 0) : Point3d.Origin;
            return new PromptPointResult(status, text, point);
        }

        internal PromptDoubleResult GetDouble(PromptOptions options)
        {
            double[] n = null;
            var status = Read(options, t => (n = Numbers(t)) != null && n.Length == 1, PromptStatus.Keyword, out var text);
            return new PromptDoubleResult(status, text, status == PromptStatus.OK ? n[0] : 0);
        }

        /// <summary>An angle typed in degrees, returned in radians.</summary>
        public PromptDoubleResult GetAngle(PromptAngleOptions options)
        {
            // BasePoint, UseBasePoint, UseAngleBase and UseDashedLine are ignored: no second point
            // can be picked, and the host's angle units and base angle are not applied.
            var result = GetDouble(options);
            return new PromptDoubleResult(result.Status, result.StringResult, result.Value * Math.PI / 180);
        }

        public PromptResult GetKeywords(PromptKeywordOptions options) =>
            new PromptResult(Read(options, t => false, PromptStatus.OK, out var text), text);

        internal PromptResult GetString(string message) =>
            new PromptResult(Read(new PromptOptions(message), t => true, PromptStatus.OK, out var text), text);

        public PromptSelectionResult GetSelection(SelectionFilter filter) => GetSelection(new PromptSelectionOptions(), filter);

        /// <summary>"all" selects every entity of the current space that passes the filter; else handles separated by spaces.</summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            // The options are ignored, so objects on locked layers are kept even when
            // RejectObjectsOnLockedLayers is set.
            var text = CadHost.Input.ReadLine("Select objects: ");
            if (text == null || CadHost.Input.IsEscape(text))
                return new PromptSelectionResult(PromptStatus.Cancel, null);
            var handles = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var all = text.Trim().Equals("all", StringComparison.OrdinalIgnoreCase);
            var chosen = document.Database.CurrentSpace.Entities
                .Where(e => all || handles.Contains(e.Handle, StringComparer.OrdinalIgnoreCase))
                .Where(e => filter == null || filter.Matches(e)).ToList();
            Console.WriteLine(chosen.Count + " found");
            return chosen.Count == 0 ? new PromptSelectionResult(PromptStatus.Error, null)
                : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(chosen));
        }

        /// <summary>Calls the jig's Sampler until it returns OK or Cancel, then its WorldDraw.</summary>
        public PromptResult Drag(Jig jig)
        {
            // The host samples and redraws the jig on each cursor move; here WorldDraw runs once,
            // after sampling ends.
            var prompts = new JigPrompts(this);
            while (true)
            {
                var status = jig.Sampler(prompts);
                if (status == SamplerStatus.Cancel) return new PromptResult(PromptStatus.Cancel, null);
                if (status == SamplerStatus.OK) break;
            }
            (jig as DrawJig)?.WorldDraw(new WorldDraw());
            return new PromptResult(PromptStatus.OK, null);
        }

        /// <summary>The host's command line for code: runs the named command with the following values as its input.</summary>
        public void Command(params object[] values)
        {
            CadHost.Input.Push(values.Skip(1).Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)));
            CadHost.Host.Execute(Convert.ToString(values[0], CultureInfo.InvariantCulture));
        }
    }
}
