/*
 * Checks GeometryHelper on polygons held as lists of float pairs, with Key as x and Value as y.
 * Each test builds its points afresh through P and Triangle. Most expected values are traced by
 * hand from small right-angled or axis-aligned shapes, and trigonometric results are compared to a
 * stated number of decimal places.
 */
using System.Collections.Generic;
using Xunit;

namespace BrabeFen.Tests
{
    public class GeometryHelperTests
    {
        private readonly GeometryHelper geometry = new GeometryHelper();

        private static KeyValuePair<float, float> P(float x, float y)
        {
            return new KeyValuePair<float, float>(x, y);
        }

        /// <summary>
        /// Legs 4 along x and 3 up, so the closing side from (4, 3) back to (0, 0) is 5 long and
        /// comes out as sides[2].
        /// </summary>
        private static List<KeyValuePair<float, float>> Triangle()
        {
            return new List<KeyValuePair<float, float>> { P(0, 0), P(4, 0), P(4, 3) };
        }

        [Fact]
        public void FindsTheSidesAndTheLongestOne()
        {
            var sides = geometry.GetPolygonSides(Triangle());
            var longest = geometry.GetLongestSide(sides);
            Assert.Equal(3, sides.Count);
            Assert.Same(sides[2], longest);
            Assert.Equal(5, longest.SideLength, 9);
            Assert.Equal(0, longest.Left);
            Assert.Equal(4, geometry.GetDistance(P(0, 0), P(4, 0)));
            // An empty side list gives null, not an exception.
            Assert.Null(geometry.GetLongestSide(new List<GeometryHelper.PolygonSide>()));
        }

        [Fact]
        public void MeasuresAngledCuts()
        {
            // The expected 20 equals 10 / cos 60°; at ±90° the given 10 comes back unchanged.
            Assert.Equal(20, geometry.AngledWidth(60, 10), 9);
            Assert.Equal(10, geometry.AngledWidth(-90, 10));
            Assert.Equal(10, geometry.AngledWidth(90, 10));
            Assert.Equal(10, geometry.ShortPointOffset(-45, 10), 9);
            Assert.Equal(0, geometry.ShortPointOffset(90, 10));
        }

        [Fact]
        public void TurnsSlopesIntoCutAngles()
        {
            // Slopes come out as percentages: rise 1 over run 2 is 50, and the triangle's 3 over 4
            // is 75.
            Assert.Equal(50, geometry.GetSlope(P(0, 0), P(2, 1)));
            Assert.Equal(75, geometry.GetPolygonSlope(Triangle()));
            Assert.Equal(45, geometry.Slope2Degrees(100), 9);
            // 90° − atan(1/10) is 84.2894°. Points2CutAngle matches 84.29 to nine places, so it
            // keeps two decimals. PointFs2CutAngle keeps more and goes negative for a falling
            // line.
            Assert.Equal(84.29, geometry.Points2CutAngle(0, P(0, 0), P(10, 1)), 9);
            Assert.Equal(84.2894, geometry.PointFs2CutAngle(0, P(0, 0), P(10, 1)), 4);
            Assert.Equal(-84.2894, geometry.PointFs2CutAngle(0, P(0, 0), P(10, -1)), 4);
        }

        [Fact]
        public void RotatesAboutTheBoundingBoxCentre()
        {
            var square = new List<KeyValuePair<float, float>> { P(0, 0), P(2, 0), P(2, 4) };
            Assert.Equal(P(1, 2), geometry.GetPolygonCenterPoint(square));
            // The bounding box is 0–2 by 0–4 with centre (1, 2). Point (0, 0) sits at offset (−1,
            // −2), which turned 90° counter-clockwise is (2, −1), giving (3, 1).
            var rotated = geometry.RotatePolygon(square, 90);
            Assert.Equal(3, rotated[0].Key, 4);
            Assert.Equal(1, rotated[0].Value, 4);
            var point = geometry.RotatePoint(P(1, 0), P(0, 0), 90);
            Assert.Equal(0, point.Key, 4);
            Assert.Equal(1, point.Value, 4);
        }

        [Fact]
        public void MovesAndFlipsIntoTheFirstQuadrant()
        {
            // Subtracting the smallest x, −2, and the smallest y, 3, moves (−2, 3) to (0, 0) and
            // (1, 5) to (3, 2).
            var moved = geometry.ZeroQuandrant(new List<KeyValuePair<float, float>> { P(-2, 3), P(1, 5) });
            Assert.Equal(new[] { P(0, 0), P(3, 2) }, moved);
            // The flips map y to 3 − y and x to 4 − x, and the point order is kept.
            Assert.Equal(new[] { P(0, 3), P(4, 3), P(4, 0) }, geometry.FlipVertically(Triangle()));
            Assert.Equal(new[] { P(4, 0), P(0, 0), P(0, 3) }, geometry.FlipHorizontally(Triangle()));
            Assert.Null(geometry.FlipVertically(new List<KeyValuePair<float, float>>()));
            Assert.Equal(new KeyValuePair<double, double>(4, 3), geometry.GetPolygonOverallDimensions(Triangle()));
            Assert.Equal(5, geometry.Hypotenuse(3, 4));
        }

        [Fact]
        public void LaysATurnedRectangleFlat()
        {
            // The sides run 10 long from (0, 0) to (6, 8) and 5 long from (6, 8) to (2, 11).
            var turned = new List<KeyValuePair<float, float>> { P(0, 0), P(6, 8), P(2, 11), P(-4, 3) };
            Assert.Equal(10, geometry.GetPolygonHorizontalLengthFlat(turned), 3);
            // The list is rebuilt so the second call starts from the same points, whatever the
            // first call did to the list.
            turned = new List<KeyValuePair<float, float>> { P(0, 0), P(6, 8), P(2, 11), P(-4, 3) };
            Assert.Equal(5, geometry.GetPolygonVerticalHeightFlat(turned), 3);
        }

        [Fact]
        public void LaysFlatWhenTheLongestSideIsVertical()
        {
            var upright = new List<KeyValuePair<float, float>> { P(0, 0), P(0, 10), P(5, 10), P(5, 0) };
            var flat = geometry.LayPolygonFlat(upright);
            Assert.Equal(new KeyValuePair<double, double>(10, 5), geometry.GetPolygonOverallDimensions(flat));
        }

        [Fact]
        public void ComparesPointsAndLines()
        {
            // Offsets of 0.001 and 0.004 still count as matching points, but 0.01 does not.
            var moved = new List<KeyValuePair<float, float>> { P(0.001f, 0), P(4, 0), P(4, 3.004f) };
            Assert.True(geometry.HasMatchingPoints(Triangle(), moved));
            moved[2] = P(4, 3.01f);
            Assert.False(geometry.HasMatchingPoints(Triangle(), moved));
            // Sides 0 and 2 both have slope 1/2, though they run in opposite directions; side 3 is
            // vertical.
            var sides = geometry.GetPolygonSides(new List<KeyValuePair<float, float>> { P(0, 0), P(2, 1), P(2, 3), P(0, 2) });
            Assert.True(geometry.AreSidesParallel(sides[0], sides[2]));
            Assert.False(geometry.AreSidesParallel(sides[0], sides[3]));
            Assert.True(geometry.PointIsOnLine(P(0, 0), P(2, 1), P(4, 2)));
            Assert.True(geometry.LinesAreColinear(P(0, 0), P(2, 1), P(4, 2), P(6, 3)));
            Assert.False(geometry.LinesAreColinear(P(0, 0), P(2, 1), P(4, 2), P(6, 4)));
        }

        [Fact]
        public void TellsTheOrientation()
        {
            Assert.Equal("H", geometry.PolygonPoints2ElevationOrientation(Triangle()));
            Assert.Equal("V", geometry.PolygonPoints2ElevationOrientation(new List<KeyValuePair<float, float>> { P(0, 0), P(1, 5) }));
            // With 10 as the second argument, y within 0..−3 gives UP and y within −4..−10 gives
            // DN. Points spanning 0..−10 give neither.
            Assert.Equal("UP", geometry.PolygonPoints2PlanViewOrientation(new List<KeyValuePair<float, float>> { P(0, 0), P(4, -3) }, 10));
            Assert.Equal("DN", geometry.PolygonPoints2PlanViewOrientation(new List<KeyValuePair<float, float>> { P(0, -4), P(4, -10) }, 10));
            Assert.Equal("", geometry.PolygonPoints2PlanViewOrientation(new List<KeyValuePair<float, float>> { P(0, 0), P(4, -10) }, 10));
            Assert.Equal("", geometry.PolygonPoints2PlanViewOrientation(Triangle(), null));
        }

        [Fact]
        public void FindsTheGapsBetweenFilledSegments()
        {
            // The filled input may be unsorted, nested or overlapping. Here (0, 4) already covers
            // (2, 3), so the first gap starts at 4. An empty list gives null rather than the whole
            // range.
            Assert.Equal(new[] { P(0, 2), P(5, 8), P(9, 10) }, geometry.FindGapSegments(new List<KeyValuePair<float, float>> { P(8, 9), P(2, 5) }, 0, 10));
            Assert.Equal(new[] { P(-5, -3), P(-1, 5) }, geometry.FindGapSegments(new List<KeyValuePair<float, float>> { P(-3, -1) }, -5, 5));
            Assert.Equal(new[] { P(4, 6), P(8, 10) }, geometry.FindGapSegments(new List<KeyValuePair<float, float>> { P(0, 4), P(2, 3), P(6, 8) }, 0, 10));
            Assert.Null(geometry.FindGapSegments(new List<KeyValuePair<float, float>>(), 0, 10));
        }
    }
}
