using System;
using System.Linq;
using DallaRel.Properties;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Geometry;
using Xunit;

namespace DallaRel.Tests
{
    public class PlaceLabelsTests : HostSession
    {
        [Fact]
        public void EachPickAndDragAddsOneLabelUntilEnter()
        {
            // DIMBLK is set beforehand and must be the same after the command.
            Application.SetSystemVariable("DIMBLK", "_DOT");
            // Each label takes two picks, the defining point and then the label position; the
            // empty answer ends the command.
            Run("EXDIMORDINATE", "10,20", "30,40", "5,5", "15,1", "");

            Assert.Equal("_DOT", Application.GetSystemVariable("DIMBLK"));
            var labels = Labels();
            Assert.Equal(2, labels.Count);
            var xdata = XData(labels[0]);
            // XData layout: [0] application name, [1] id, [2] and [3] formatted coordinates, [4]
            // defining point, [5] label position.
            Assert.Equal(PlugInApplication.AppName, xdata[0]);
            Assert.StartsWith("ZB_", xdata[1]);
            Assert.Equal(new[] { "10.000", "20.000", "(10,20,0)", "(30,40,0)" }, xdata.Skip(2));
            Assert.Equal(new Point3d(30, 40, 0), labels[0].Position);
            var parts = Parts(labels[0]);
            // The vertex is relative to the label: (10-30, 20-40) = (-20,-20).
            Assert.Equal(new Point3d(-20, -20, 0), parts.Leader.VertexAt(0));
            Assert.Equal("X=10.000", parts.X.TextString);
            Assert.Equal("Y=20.000", parts.Y.TextString);
            Assert.Equal(new[] { "5.000", "5.000", "(5,5,0)", "(15,1,0)" }, XData(labels[1]).Skip(2));
        }

        [Fact]
        public void EscapeWhileDraggingPlacesNothingAndTheCommandGoesOn()
        {
            // Escape drops the first pick's drag; the next pair still places a label.
            Run("EXDIMORDINATE", "1,1", "esc", "2,2", "3,3", "");

            Assert.Equal(new[] { "2.000", "2.000" }, XData(Labels().Single()).Skip(2).Take(2));
        }

        [Fact]
        public void TheNamedUcsAndCmdechoComeBackAtTheEnd()
        {
            Ed.CurrentUserCoordinateSystem = Matrix3d.Displacement(new Vector3d(5, 5, 0));
            Settings.Default.CS = (uint)DimOrdinateOption.CoordinateSystem.WCS;

            // "UCS _S A" saves the moved UCS under the name A before the command runs.
            string output = Run("UCS _S A", "EXDIMORDINATE", "1,1", "2,2", "");

            Assert.Equal("(1,1,0)", XData(Labels().Single())[4]);
            // Only the output after the command is searched, so the restore is what prints the
            // name.
            Assert.Contains("UCS name: A", output.Substring(output.IndexOf("EXDIMORDINATE")));
            Assert.Equal("A", Application.GetSystemVariable("UCSNAME"));
            Assert.Equal(new Point3d(5, 5, 0), Ed.CurrentUserCoordinateSystem.CoordinateSystem3d.Origin);
            Assert.Equal((short)1, Application.GetSystemVariable("CMDECHO"));
        }

        [Fact]
        public void AnUnnamedUcsComesBackFromTheSavedMatrix()
        {
            Ed.CurrentUserCoordinateSystem = Matrix3d.Displacement(new Vector3d(5, 5, 0));
            Settings.Default.CS = (uint)DimOrdinateOption.CoordinateSystem.WCS;

            // With no label placed, the unnamed UCS must still come back.
            Run("EXDIMORDINATE", "");

            Assert.Equal("", Application.GetSystemVariable("UCSNAME"));
            Assert.Equal(new Point3d(5, 5, 0), Ed.CurrentUserCoordinateSystem.CoordinateSystem3d.Origin);
        }

        [Fact]
        public void CoordinatesRoundHalfAwayFromZeroAndPadToThePlaces()
        {
            // Worked numbers: 1.3375 * 2 = 2.675 gives 2.68 and -2.68; 1.5 * 2 = 3 pads to 3.00;
            // 0.0625 * 2 = 0.125 gives 0.13.
            Settings.Default.Decimal = 2;
            Settings.Default.Scale = 2;

            Run("EXDIMORDINATE", "1.3375,-1.3375", "5,5", "1.5,0.0625", "5,5", "");

            Assert.Equal(new[] { "2.68", "-2.68" }, XData(Labels()[0]).Skip(2).Take(2));
            Assert.Equal(new[] { "3.00", "0.13" }, XData(Labels()[1]).Skip(2).Take(2));
        }

        [Fact]
        public void ExchangePutsTheYTextAboveTheXText()
        {
            Settings.Default.Exchange = true;

            Run("EXDIMORDINATE", "10,20", "30,40", "");

            var parts = Parts(Labels().Single());
            Assert.Equal("Y=20.000", parts.Y.TextString);
            Assert.Equal(new Point3d(2, 0.5, 0), parts.Y.Position);
            Assert.Equal(new Point3d(2, -3, 0), parts.X.Position);
        }

        [Fact]
        public void AlongWorldXTheTailAndTextsGoToTheSideOfTheLabelPoint()
        {
            // The second label goes to (0,30), left of (10,20), so its tail and texts go to the
            // negative side.
            Run("EXDIMORDINATE", "10,20", "30,40", "10,20", "0,30", "");

            var right = Parts(Labels()[0]);
            Assert.Equal(new Point3d(24, 0, 0), right.Tail.EndPoint);
            Assert.Equal(new Point3d(2, 0.5, 0), right.X.Position);
            var left = Parts(Labels()[1]);
            Assert.Equal(new Point3d(-24, 0, 0), left.Tail.EndPoint);
            Assert.Equal(new Point3d(-22, 0.5, 0), left.X.Position);
            Assert.Equal(new Point3d(-22, -3, 0), left.Y.Position);
        }

        [Fact]
        public void AlongTheLabelSystemXTheTailAndTextsTurnWithIt()
        {
            Settings.Default.CS = (uint)DimOrdinateOption.CoordinateSystem.UCS;
            Settings.Default.RotateAngle = 90;
            Settings.Default.TextDirection = (uint)DimOrdinateOption.ETextDirection.AlignedWithDimCSXAxis;

            // Picks are in the label system turned by 90 degrees. The position (20,5) maps to
            // world (-5,20), the tail end (24,0) to (0,24) and the text spot (2,0.5) to (-0.5,2).
            Run("EXDIMORDINATE", "10,0", "20,5", "10,0", "0,5", "");

            var labels = Labels();
            Assert.Equal(new[] { "10.000", "0.000" }, XData(labels[0]).Skip(2).Take(2));
            AssertNear(new Point3d(-5, 20, 0), labels[0].Position);
            var right = Parts(labels[0]);
            AssertNear(new Point3d(0, 24, 0), right.Tail.EndPoint);
            AssertNear(new Point3d(-0.5, 2, 0), right.X.Position);
            Assert.Equal(Math.PI / 2, right.X.Rotation, 9);
            var left = Parts(labels[1]);
            AssertNear(new Point3d(0, -24, 0), left.Tail.EndPoint);
            AssertNear(new Point3d(-0.5, -22, 0), left.X.Position);
        }

        [Fact]
        public void AUserSystemWithNegatedYGivesYFromItsBase()
        {
            Settings.Default.CS = (uint)DimOrdinateOption.CoordinateSystem.UCS;
            Settings.Default.BaseX = 100;
            Settings.Default.BaseY = 50;
            Settings.Default.Negate = true;

            // With Y negated from base (100,50), the pick (10,10) is stored as (100+10, 50-10) =
            // (110,40).
            Run("EXDIMORDINATE", "10,10", "20,20", "");

            var xdata = XData(Labels().Single());
            Assert.Equal(new[] { "10.000", "10.000", "(110,40,0)", "(120,30,0)" }, xdata.Skip(2));
        }

        static void AssertNear(Point3d expected, Point3d actual)
        {
            // Rotated results carry rounding error, so points are compared within 1e-9.
            Assert.True((expected - actual).Length < 1e-9, "expected " + expected + ", got " + actual);
        }
    }
}
