using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DallaRel.Properties;
using ZwSoft.ZwCAD.DatabaseServices;
using Xunit;

namespace DallaRel.Tests
{
    public class RebuildExportTests : HostSession
    {
        [Fact]
        public void RebuildMakesTheSelectedLabelsAgainWithTheOptionsNowInForce()
        {
            // 10.25 tests the rounding at one place. The circle and the insert are selected by
            // "all" too, but they are not labels.
            Run("EXDIMORDINATE", "10.25,20", "30,40", "5,5", "15,1", "", "CIRCLE", "0,0", "5", "INSERT", "50,50");
            var old = Labels();
            Settings.Default.Decimal = 1;
            Settings.Default.Exchange = true;

            Run("EXDIMORDINATE", "R", "all", "");

            var labels = Labels();
            Assert.All(old, l => Assert.True(l.IsErased));
            // 10.25 rounds half away from zero to 10.3, and the stored points stay as they were.
            Assert.Equal(new[] { "10.3", "20.0", "(10.25,20,0)", "(30,40,0)" }, XData(labels[0]).Skip(2));
            Assert.Equal(new[] { "5.0", "5.0", "(5,5,0)", "(15,1,0)" }, XData(labels[1]).Skip(2));
            var parts = Parts(labels[0]);
            Assert.Equal("X=10.3", parts.X.TextString);
            Assert.True(parts.Y.Position.Y > parts.X.Position.Y);
            // Everything else in the space is the circle and the insert, neither erased nor
            // labelled.
            Assert.Equal(new[] { typeof(Circle), typeof(BlockReference) }, Space().Except(labels).Select(e => e.GetType()));
        }

        [Fact]
        public void AnEmptySelectionRebuildsNothing()
        {
            Run("EXDIMORDINATE", "10,20", "30,40", "");
            var old = Labels().Single();

            // The first empty answer ends an empty selection and the second ends the command.
            Run("EXDIMORDINATE", "R", "", "");

            Assert.Same(old, Labels().Single());
        }

        /// <summary>
        /// The save dialog opens in the folder the code names, "%USERPROFILE%\Desktop": here one folder whose name holds
        /// the backslash.
        /// </summary>
        [Fact]
        public void ExportWritesAHeaderAndALinePerLabelToTheChosenFileInPlaceOfItsContents()
        {
            string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string desktop = Directory.CreateDirectory(home + "\\Desktop").FullName;
            string profile = Environment.GetEnvironmentVariable("USERPROFILE");
            // USERPROFILE points at the temporary home so that the dialog opens in its Desktop
            // folder.
            Environment.SetEnvironmentVariable("USERPROFILE", home);
            try
            {
                Run("EXDIMORDINATE", "10,20", "30,40", "5,5", "15,1", "");
                var ids = Labels().Select(l => XData(l)[1]).ToArray();
                Drive(Press("Save"));
                string output = Run("EXDIMORDINATE", "E", "all", "");
                // The second export is asked whether to replace the file the first one left, and
                // OK answers it; the first export's output must show a Win32Exception.
                Drive(Press("Save"), Press("OK"));
                Run("EXDIMORDINATE", "E", "all", "");

                Assert.Contains("Exception: System.ComponentModel.Win32Exception", output);
                // Each row holds the label id and its two coordinates, with this fixed spacing.
                string[] row = { ids[0] + "           10.000                    20.000", ids[1] + "           5.000                    5.000" };
                string header = DallaRelRes.IDS_SAVEFILE_HEADER;
                // Only a header and two rows: the second export replaced the file rather than
                // adding to it.
                Assert.Equal(new[] { header, row[0], row[1] }, File.ReadAllLines(Path.Combine(desktop, "OrdinateTable.txt")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("USERPROFILE", profile);
                Directory.Delete(desktop, true);
            }
        }

        /// <summary>Presses a button of Mono's save dialog or of its question whether to replace the file.</summary>
        static Action<Form> Press(string button) => form => Descendants(form).OfType<Button>().Single(b => b.Text == button).PerformClick();

        /// <summary>
        /// Walks down every level, so buttons nested in panels are found too.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }
}
