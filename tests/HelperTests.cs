/*
 * Tests how LineHelper classifies a point against a segment and where it puts the foot of the
 * perpendicular, through both the float and the double overloads. It also tests RectangleHelper
 * building a normalized rectangle from two opposite corners. Each PosType result combines a
 * position flag (OverFrom, IsFrom, BetweenFromTo, IsTo, OverTo) with a side flag (Flag_InLine or
 * one of the two angle flags).
 */
using System.Drawing;
using Garveren.Fenvazo.Helpers;
using Xunit;
using static Garveren.Fenvazo.Helpers.LineHelper.PosType;

namespace Garveren.Fenvazo.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// For the sloped case, the direction is (4,1) and t = ((0,3)·(4,1))/17 = 3/17 ≈ 0.176, so
        /// the foot is (4t, t) ≈ (0.706, 0.176), between the ends. A one-point segment sets every
        /// position flag only when the point coincides with it; otherwise the result is Unknown
        /// with foot (0,0).
        /// </summary>
        [Theory]
        // segment (0,0)-(4,0): between, before, past, on it, on each end
        [InlineData(1, 1, 0, 0, 4, 0, BetweenFromTo | Flag_Angle_LT_PI, 1, 0)]
        [InlineData(-1, 1, 0, 0, 4, 0, OverFrom | Flag_Angle_LT_PI, -1, 0)]
        [InlineData(5, -1, 0, 0, 4, 0, OverTo | Flag_Angle_GT_PI, 5, 0)]
        [InlineData(2, 0, 0, 0, 4, 0, BetweenFromTo | Flag_InLine, 2, 0)]
        [InlineData(0, 0, 0, 0, 4, 0, IsFrom | Flag_InLine, 0, 0)]
        [InlineData(4, 0, 0, 0, 4, 0, IsTo | Flag_InLine, 4, 0)]
        // a sloped segment, the point straight above pt1
        [InlineData(0, 3, 0, 0, 4, 1, BetweenFromTo | Flag_Angle_LT_PI, 0.705882f, 0.176471f)]
        // a vertical segment (0,0)-(0,4), and one that runs downwards
        [InlineData(1, 2, 0, 0, 0, 4, BetweenFromTo | Flag_Angle_GT_PI, 0, 2)]
        [InlineData(0, 5, 0, 0, 0, 4, OverTo | Flag_InLine, 0, 5)]
        [InlineData(0, -1, 0, 0, 0, 4, OverFrom | Flag_InLine, 0, -1)]
        [InlineData(0, 4, 0, 0, 0, 4, IsTo | Flag_InLine, 0, 4)]
        [InlineData(1, 5, 0, 4, 0, 0, OverFrom | Flag_Angle_LT_PI, 0, 5)]
        [InlineData(1, -1, 0, 4, 0, 0, OverTo | Flag_Angle_LT_PI, 0, -1)]
        // a one-point segment: the point itself, or anywhere else
        [InlineData(1, 1, 1, 1, 1, 1, Flag_InLine | IsFrom | IsTo | BetweenFromTo, 1, 1)]
        [InlineData(2, 2, 1, 1, 1, 1, Unknown, 0, 0)]
        public void PointPositionAndFootOnASegment(float x, float y, float x1, float y1, float x2, float y2, LineHelper.PosType type, float xFoot, float yFoot)
        {
            PointF foot;
            Assert.Equal(type, LineHelper.GetPointPoisition(new PointF(x, y), new PointF(x1, y1), new PointF(x2, y2), 0.01f, out foot));
            // Float feet are checked only to three decimals; the double overload below must match
            // to six.
            Assert.Equal(xFoot, foot.X, 3);
            Assert.Equal(yFoot, foot.Y, 3);

            double dxFoot, dyFoot;
            Assert.Equal(type, LineHelper.GetPointPoisition(x, y, x1, y1, x2, y2, 0.01, out dxFoot, out dyFoot));
            Assert.Equal(xFoot, dxFoot, 6);
            Assert.Equal(yFoot, dyFoot, 6);
        }

        [Fact]
        public void PointsOnEitherSideGetDifferentSideFlags()
        {
            float xFoot, yFoot;
            // Masking with both angle flags keeps only the side, so position flags do not affect
            // the comparisons.
            const LineHelper.PosType side = Flag_Angle_GT_PI | Flag_Angle_LT_PI;
            // a slanted segment, then a vertical one each way
            Assert.NotEqual(LineHelper.GetPointPoisition(-1f, 1f, 0, 0, 4, 1, 0.01f, out xFoot, out yFoot) & side,
                LineHelper.GetPointPoisition(1f, -1f, 0, 0, 4, 1, 0.01f, out xFoot, out yFoot) & side);
            Assert.NotEqual(LineHelper.GetPointPoisition(-1f, 2f, 0, 0, 0, 4, 0.01f, out xFoot, out yFoot) & side,
                LineHelper.GetPointPoisition(1f, 2f, 0, 0, 0, 4, 0.01f, out xFoot, out yFoot) & side);
            // The same points against the reversed segment must still land on different sides,
            // though which flag each one gets is not pinned here.
            Assert.NotEqual(LineHelper.GetPointPoisition(-1f, 2f, 0, 4, 0, 0, 0.01f, out xFoot, out yFoot) & side,
                LineHelper.GetPointPoisition(1f, 2f, 0, 4, 0, 0, 0.01f, out xFoot, out yFoot) & side);
        }

        [Fact]
        public void ToleranceTakesNearPointsAsOnTheSegment()
        {
            float xFoot, yFoot;
            // Even a negative tolerance of -0.1 treats (4.05, 0.05), which is within 0.05 of the
            // end on both axes, as that end on the line.
            Assert.Equal(IsTo | Flag_InLine, LineHelper.GetPointPoisition(4.05f, 0.05f, 0, 0, 4, 0, -0.1f, out xFoot, out yFoot));
            // An offset of 0.2 from the line is beyond 0.1, so the point gets a side flag rather
            // than Flag_InLine.
            Assert.Equal(BetweenFromTo | Flag_Angle_LT_PI, LineHelper.GetPointPoisition(2f, 0.2f, 0, 0, 4, 0, 0.1f, out xFoot, out yFoot));
        }

        [Fact]
        public void BuildRectangleFromEitherPairOfOppositeCorners()
        {
            var expected = new Rectangle(2, 1, 3, 4);
            // All four corner orders give left 2 and top 1, with width 5 - 2 = 3 and height 5 - 1
            // = 4.
            Assert.Equal(expected, RectangleHelper.BuildRectangle(new Point(2, 1), new Point(5, 5)));
            Assert.Equal(expected, RectangleHelper.BuildRectangle(new Point(5, 5), new Point(2, 1)));
            Assert.Equal(expected, RectangleHelper.BuildRectangle(new Point(5, 1), new Point(2, 5)));
            Assert.Equal(expected, RectangleHelper.BuildRectangle(new Point(2, 5), new Point(5, 1)));

            var expectedF = new RectangleF(2, 1, 3.5f, 4);
            // The float overload likewise takes the minimum coordinates, with width 5.5 - 2 = 3.5.
            Assert.Equal(expectedF, RectangleHelper.BuildRectangle(new PointF(5.5f, 1), new PointF(2, 5)));
            Assert.Equal(expectedF, RectangleHelper.BuildRectangle(new PointF(2, 5), new PointF(5.5f, 1)));
        }
    }
}
