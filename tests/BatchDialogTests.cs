using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DallaRel.Properties;
using ZwSoft.ZwCAD.Geometry;
using Xunit;

namespace DallaRel.Tests
{
    public class BatchDialogTests : HostSession
    {
        /// <summary>
        /// Command-line answers that draw a circle at the origin with radius 5, a polyline with
        /// vertices (10,0) and (20,5), ended by the empty answer, and a block insert at (30,30).
        /// </summary>
        static readonly string[] Drawing = { "CIRCLE", "0,0", "5", "PLINE", "10,0", "20,5", "", "INSERT", "30,30" };

        [Fact]
        public void EachCircleBlockAndPolylineVertexGetsALabelTowardTheCorner()
        {
            Drive(form =>
            {
                Find<ComboBox>(form, "CB_Position").SelectedItem = DallaRelRes.IDS_POSLIST_RIGHTBOTTOM;
                Find<TextBox>(form, "TB_Offset").Text = "10";
                Click(form, "BT_ConfirmBatch");
            });

            // The handler above runs when the batch option shows its dialog; "all" selects
            // everything and the empty answer ends the selection.
            Run(Drawing.Concat(new[] { "EXDIMORDINATE", "P", "all", "" }).ToArray());

            var labels = Labels();
            Assert.Equal(new[] { "(0,0,0)", "(10,0,0)", "(20,5,0)", "(30,30,0)" }, labels.Select(l => XData(l)[4]));
            // The offset of 10 is applied along the diagonal, so d = 10 * 0.7071 = 7.071 on each
            // axis. The arrow vertex, taken relative to the label, is (-7.071, 7.071): the label
            // sits right of and below its point.
            double d = 10 * System.Math.Sqrt(0.5);
            Assert.All(labels, l => Assert.True((Parts(l).Leader.VertexAt(0) - new Point3d(-d, d, 0)).Length < 1e-9));
            // Reloading reads the stored choice back from the store rather than from memory.
            Settings.Default.Reload();
            Assert.Equal(DallaRelRes.IDS_POSLIST_RIGHTBOTTOM, Settings.Default.Position);
        }

        [Fact]
        public void OnlyTheCheckedKindsAreSelected()
        {
            Drive(form =>
            {
                Find<CheckBox>(form, "CKB_DimBlkRef").Checked = false;
                Find<CheckBox>(form, "CKB_DimPolyline").Checked = false;
                Click(form, "BT_ConfirmBatch");
            });

            Run(Drawing.Concat(new[] { "EXDIMORDINATE", "P", "all", "" }).ToArray());

            Assert.Equal("(0,0,0)", XData(Labels().Single())[4]);
        }

        [Fact]
        public void NoKindOrAnOffsetOfZeroWarnsAndKeepsTheDialogOpenAndCancelLabelsNothing()
        {
            var warnings = new List<string>();
            Drive(form =>
            {
                foreach (var name in new[] { "CKB_DimBlkRef", "CKB_DimCircle", "CKB_DimPolyline" })
                    Find<CheckBox>(form, name).Checked = false;
                Click(form, "BT_ConfirmBatch");
            }, Dismiss(warnings), form =>
            {
                Find<CheckBox>(form, "CKB_DimCircle").Checked = true;
                var offset = Find<TextBox>(form, "TB_Offset");
                // The box takes focus first, the way a user's edit would, before the zero is
                // typed.
                offset.Focus();
                offset.Text = "0";
                Click(form, "BT_ConfirmBatch");
            }, Dismiss(warnings), form => Click(form, "BT_CancelBatch"));

            // After the cancel no selection is asked for, so one empty answer follows the option.
            Run(Drawing.Concat(new[] { "EXDIMORDINATE", "P", "" }).ToArray());

            // One warning for each refused confirm: first no kind checked, then an offset of zero.
            Assert.Equal(2, warnings.Count);
            Assert.Empty(Labels());
            Settings.Default.Reload();
            // No confirm succeeded, so the unchecked boxes never reached the settings.
            Assert.True(Settings.Default.DimBlkRef);
        }
    }
}
