using System.Linq;
using DallaRel.Properties;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using Xunit;

namespace DallaRel.Tests
{
    public class GripEditTests : HostSession
    {
        /// <summary>
        /// The id prints in parentheses; GRIPEDIT takes it without them.
        /// </summary>
        static string Handle(Entity entity) => entity.ObjectId.ToString().Trim('(', ')');

        /// <summary>A label from (10,20) to (30,40), its grip stretched with the overrule on: the host's lines.</summary>
        static BlockReference Stretch(params string[] drag)
        {
            Run("EXDIMORDINATE", "10,20", "30,40", "");
            var label = Labels().Single();
            // The overrule command toggles, so it runs before and after the drag. The overrule is
            // on only while the grip moves, and the next test starts with it off.
            Run(new[] { "GripOverruleOnOff", "GRIPEDIT " + Handle(label) }.Concat(drag).Concat(new[] { "GripOverruleOnOff" }).ToArray());
            return label;
        }

        [Fact]
        public void StretchingTheGripKeepsTheArrowOnTheDefiningPoint()
        {
            // The label moves to (35,45) while the arrow stays on (10,20). Relative to the label
            // that is (10-35, 20-45) = (-25,-25); the tail keeps its length of 24.
            var label = Stretch("35,45", "");

            Assert.Equal(new Point3d(35, 45, 0), label.Position);
            var parts = Parts(label);
            Assert.Equal(new Point3d(-25, -25, 0), parts.Leader.VertexAt(0));
            Assert.Equal(new Point3d(24, 0, 0), parts.Tail.EndPoint);
        }

        [Fact]
        public void CrossingToTheOtherSideFlipsTheTailAndTexts()
        {
            // At (-10,40) the label lies left of (10,20), so the arrow vertex is (20,-20) and the
            // tail and texts mirror to the negative side.
            var parts = Parts(Stretch("-10,40", ""));

            Assert.Equal(new Point3d(20, -20, 0), parts.Leader.VertexAt(0));
            Assert.Equal(new Point3d(-24, 0, 0), parts.Tail.EndPoint);
            Assert.Equal(new Point3d(-22, 0.5, 0), parts.X.Position);
            Assert.Equal(new Point3d(-22, -3, 0), parts.Y.Position);
        }

        [Fact]
        public void EscapeThroughTheKeyboardHookPutsTheLabelBack()
        {
            // Escape must undo the drag: the position and every part are as before the stretch.
            var label = Stretch("-10,40", "esc");

            Assert.Equal(new Point3d(30, 40, 0), label.Position);
            var parts = Parts(label);
            Assert.Equal(new Point3d(-20, -20, 0), parts.Leader.VertexAt(0));
            Assert.Equal(new Point3d(24, 0, 0), parts.Tail.EndPoint);
            Assert.Equal(new Point3d(2, 0.5, 0), parts.X.Position);
        }

        [Fact]
        public void WithTheOverruleOffOrWithoutTheXDataABlockJustMoves()
        {
            Run("EXDIMORDINATE", "10,20", "30,40", "", "INSERT", "50,50");
            var label = Labels().Single();
            var block = Space().OfType<BlockReference>().Single(b => b.XData == null);

            // The first two toggles leave the overrule off for the label's drag, so it moves whole
            // and its arrow leaves the point. The plain block is dragged with the overrule on and
            // must just move, with no exception printed.
            string output = Run("GripOverruleOnOff", "GripOverruleOnOff", "GRIPEDIT " + Handle(label), "35,45", "",
                "GripOverruleOnOff", "GRIPEDIT " + Handle(block), "60,60", "", "GripOverruleOnOff");

            Assert.Equal(new Point3d(35, 45, 0), label.Position);
            Assert.Equal(new Point3d(-20, -20, 0), Parts(label).Leader.VertexAt(0));
            Assert.Equal(new Point3d(60, 60, 0), block.Position);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void ALabelWithoutItsTwoPointsGetsThemWhenItsGripsAreShown()
        {
            Run("EXDIMORDINATE", "10,20", "30,40", "");
            var label = Labels().Single();
            // Keeps only the first four XData items and drops the two stored points.
            label.XData = new ResultBuffer(label.XData.AsArray().Take(4).ToArray());

            string output = Run("GripOverruleOnOff", "GRIPEDIT " + Handle(label), "esc", "GripOverruleOnOff");

            // The restored points are the label's original defining point and position.
            Assert.Equal(new[] { "(10,20,0)", "(30,40,0)" }, XData(label).Skip(4));
            Assert.Contains(DallaRelRes.IDS_UPDATE_MSG, output);
        }
    }
}
