using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DallaRel.Properties;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using Xunit;

namespace DallaRel.Tests
{
    public class OptionsDialogTests : HostSession
    {
        [Fact]
        public void ChangedOptionsReachTheNextLabelAndTheSettings()
        {
            Drive(form =>
            {
                Find<TextBox>(form, "TB_TextSize").Text = "5";
                // Index 1 of the precision list gives one decimal place, and index 3 of the arrow
                // list gives "_DOT", as the settings check below shows.
                Find<ComboBox>(form, "CB_Precision").SelectedIndex = 1;
                Find<ComboBox>(form, "CB_ArrowStyle").SelectedIndex = 3;
                Find<TextBox>(form, "TB_SymbolX").Text = "E";
                Find<TextBox>(form, "TB_SymbolY").Text = "N";
                Find<CheckBox>(form, "CKB_Exchange").Checked = true;
                Click(form, "BT_Confirm");
            });

            Run("EXDIMORDINATE", "O", "10,20", "30,40", "");

            var parts = Parts(Labels().Single());
            Assert.Equal("E=10.0", parts.X.TextString);
            Assert.Equal("N=20.0", parts.Y.TextString);
            Assert.Equal(5, parts.X.Height);
            // With Exchange the Y text takes the upper row. At the default size of 2.5 it sits at
            // (2, 0.5); at size 5 it sits at (3, 1).
            Assert.Equal(new Point3d(3, 1, 0), parts.Y.Position);
            using (var tr = parts.Leader.Database.TransactionManager.StartTransaction())
                Assert.Equal("_DOT", ((BlockTableRecord)tr.GetObject(parts.Leader.Dimldrblk, OpenMode.ForRead)).Name);
            // The arrow is set on the leader alone; the DIMBLK variable stays empty.
            Assert.Equal("", ZwSoft.ZwCAD.ApplicationServices.Application.GetSystemVariable("DIMBLK"));
            Settings.Default.Reload();
            Assert.Equal((1u, 5.0, true, "_DOT"), (Settings.Default.Decimal, Settings.Default.TextSize, Settings.Default.Exchange, Settings.Default.ArrowStyle));
        }

        /// <summary>The settings file of this test program, if it has one.</summary>
        static string Store() => Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "user.config",
            SearchOption.AllDirectories).FirstOrDefault(f => f.Contains(typeof(OptionsDialogTests).Assembly.GetName().Name));

        [Fact]
        public void SavingTheOptionsIntoANewStoreKeepsTheBatchChoices()
        {
            // The current store is kept in memory and deleted, and the settings are reloaded, so
            // the dialog saves into a fresh store.
            string store = Store();
            string kept = store == null ? null : File.ReadAllText(store);
            if (store != null) File.Delete(store);
            Settings.Default.Reload();
            try
            {
                // A confirm with no changes must still write the batch defaults: right-top, offset
                // 10, circles on.
                Drive(form => Click(form, "BT_Confirm"));
                Run("EXDIMORDINATE", "O", "");

                Settings.Default.Reload();
                Assert.Equal((DallaRelRes.IDS_POSLIST_RIGHTTOP, 10.0, true), (Settings.Default.Position, Settings.Default.Offset, Settings.Default.DimCircle));
            }
            finally
            {
                // With no earlier store the new one is deleted; otherwise the saved contents are
                // written back.
                if (kept == null) File.Delete(Store()); else File.WriteAllText(store, kept);
            }
        }

        [Fact]
        public void SpecifyPicksTheBaseAngleAndYFlipInTheDrawing()
        {
            var seen = new List<string>();
            Drive(form =>
            {
                Find<RadioButton>(form, "RB_UCS").Checked = true;
                // Specify closes the dialog for picking in the drawing. The second handler sees it
                // reopened with the picked values.
                Click(form, "BT_SpecifyCS");
            }, form =>
            {
                seen.AddRange(new[] { "TB_BaseX", "TB_BaseY", "TB_RotateAngle" }.Select(n => Find<TextBox>(form, n).Text));
                seen.Add(Find<CheckBox>(form, "CKB_Negate").Checked.ToString());
                Click(form, "BT_Confirm");
            });

            // Answers: base (100,50), angle 90, "yes" to flip Y, then one label from (10,10) to
            // (20,20).
            Run("EXDIMORDINATE", "O", "100,50", "90", "yes", "10,10", "20,20", "");

            Assert.Equal(new[] { "100", "50", "90", "True" }, seen);
            Assert.Equal(new[] { "10.000", "10.000", "(110,60,0)" }, XData(Labels().Single()).Skip(2).Take(3));
        }

        [Fact]
        public void BadTextWarnsAndASizeOfZeroKeepsTheDialogOpen()
        {
            var warnings = new List<string>();
            var focused = new List<bool>();
            Drive(form =>
            {
                var scale = Find<TextBox>(form, "TB_Scale");
                scale.Focus();
                scale.Text = "abc";
                // Leaving the box checks it, which raises the one warning.
                Find<TextBox>(form, "TB_SymbolX").Focus();
            }, Dismiss(warnings), form =>
            {
                // After the warning the bad box must have focus again.
                focused.Add(Find<TextBox>(form, "TB_Scale").Focused);
                Find<TextBox>(form, "TB_Scale").Text = "1";
                // A size of zero keeps the dialog open without a message box, so the next handler
                // gets the form directly.
                Find<TextBox>(form, "TB_TextSize").Text = "0";
                Click(form, "BT_Confirm");
            }, form =>
            {
                Click(form, "BT_Help");
                // OnKeyDown is protected, so reflection sends Alt+H; together with the click this
                // gives two help lines.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Find<Button>(form, "BT_Help"), new object[] { new KeyEventArgs(Keys.Alt | Keys.H) });
                Click(form, "BT_Cancel");
            });

            string output = Run("EXDIMORDINATE", "O", "10,20", "30,40", "");

            Assert.Equal(new[] { DallaRelRes.IDS_ZWCAD_MSG }, warnings);
            Assert.Equal(new[] { true }, focused);
            Assert.Equal(2, output.Split('\n').Count(l => l == "Help: EXDIMORDINATE"));
            Assert.Equal(2.5, Parts(Labels().Single()).X.Height);
            Settings.Default.Reload();
            Assert.NotEqual(0, Settings.Default.TextSize);
        }

        [Fact]
        public void CancelPutsBackTheUcsOfTheOptionsInForce()
        {
            // With the UCS moved by (5,5), choosing WCS and then cancelling must leave the UCS in
            // force. The picks (1,1) and (2,2) are stored as (6,6) and (7,7).
            Ed.CurrentUserCoordinateSystem = Matrix3d.Displacement(new Vector3d(5, 5, 0));
            Drive(form =>
            {
                Find<RadioButton>(form, "RB_WCS").Checked = true;
                Click(form, "BT_Cancel");
            });

            Run("EXDIMORDINATE", "O", "1,1", "2,2", "");

            Assert.Equal(new[] { "1.000", "1.000", "(6,6,0)", "(7,7,0)" }, XData(Labels().Single()).Skip(2));
        }

        [Fact]
        public void TheTextStyleComesFromTheDrawingAndFallsBackToStandard()
        {
            // The setting's case differs from the style name "Narrow", and the style is still
            // found.
            Settings.Default.TextStyle = "narrow";
            Run("STYLE", "Narrow", "0.7", "EXDIMORDINATE", "10,20", "30,40", "");
            // A name with no style behind it gives "Standard" with width factor 1.
            Settings.Default.TextStyle = "Missing";
            Run("EXDIMORDINATE", "10,20", "30,40", "");

            var labels = Labels();
            Assert.Equal(0.7, Parts(labels[0]).X.WidthFactor);
            Assert.Equal(1, Parts(labels[1]).X.WidthFactor);
            using (var tr = labels[1].Database.TransactionManager.StartTransaction())
                Assert.Equal("Standard", ((TextStyleTableRecord)tr.GetObject(Parts(labels[1]).X.TextStyleId, OpenMode.ForRead)).Name);
        }
    }
}
