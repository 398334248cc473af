/*
 * Plane geometry on polygons held as lists of KeyValuePair<float, float>, with Key as X and Value
 * as Y. GetPolygonSides pairs neighbouring points into closed sides, and the longest side gives
 * the polygon's slope as a percent grade. LayPolygonFlat uses that slope to rotate the polygon
 * about its bounding-box centre until the longest side is horizontal, then shifts it to the
 * origin; the flat length and height methods measure that result. Other methods turn slopes into
 * cut angles, mirror and translate point lists, compare point sets, classify orientation and find
 * uncovered gaps in a range. There is no shared state, but RotatePolygon, and so LayPolygonFlat,
 * overwrite the caller's list in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace BrabeFen
{
    /// <summary>
    /// Holds no fields, so each method works only on its arguments and one instance can serve any
    /// number of polygons.
    /// </summary>
    public class GeometryHelper
    {
        /// <summary>
        /// A segment between two points; PointA and PointB keep the order the points had in the
        /// polygon list.
        /// </summary>
        public class PolygonSide
        {
            public KeyValuePair<float, float> PointA { get; set; }
            public KeyValuePair<float, float> PointB { get; set; }

            /// <summary>
            /// Same Euclidean distance as GetDistance, e.g. (0,0) to (3,4) gives 5.
            /// </summary>
            public double SideLength
            {
                get
                {
                    double length = Math.Sqrt(Math.Pow(this.PointB.Value - this.PointA.Value, 2) + Math.Pow(this.PointB.Key - this.PointA.Key, 2));
                    return length;
                }

            }
            public double Left
            {
                get
                {
                    var left = this.PointA.Key;
                    if (this.PointB.Key < left)
                    {
                        left = this.PointB.Key;
                    }
                    return left;
                }
            }
        }

        /// <summary>
        /// Linear scan where only a strictly longer side replaces the current one, so among equal
        /// lengths the earliest side wins. An empty list gives null, which GetPolygonSlope turns
        /// into a slope of 0.
        /// </summary>
        public PolygonSide GetLongestSide(List<PolygonSide> sides)
        {
            if (sides.Count == 0) { return null; }
            var longestSideYet = sides.First();
            foreach(var side in sides)
            {
                var sideLength = GetDistance(side.PointA, side.PointB);
                var currentLongest = GetDistance(longestSideYet.PointA, longestSideYet.PointB);
                if (sideLength > currentLongest)
                {
                    longestSideYet = side;
                }
            }
            return longestSideYet;
        }
        /// <summary>
        /// For example (1,1) and (4,5) give dx 3 and dy 4, so the distance is 5.
        /// </summary>
        public double GetDistance(KeyValuePair<float, float> point1, KeyValuePair<float, float> point2)
        {
            double disX = point2.Key - point1.Key;
            double disY = point2.Value - point1.Value;
            return Math.Sqrt(disX * disX + disY * disY);
        }
        /// <summary>
        /// Builds one side per point, the last one joining the final point back to the first. Three
        /// points give sides 0-1, 1-2 and 2-0; one point gives a single zero-length side; an empty
        /// list gives no sides.
        /// </summary>
        public List<PolygonSide> GetPolygonSides(List<KeyValuePair<float, float>> Poly1)
        {
            var Sides = new List<PolygonSide>();
            
            for(var index=0;index<Poly1.Count;index++)
            {
                var point1 = Poly1[index];
                var point2 = Poly1[0];
                if(index+1 < Poly1.Count)
                {
                    point2 = Poly1[index + 1];
                }
                Sides.Add(new PolygonSide()
                {
                    PointA = point1,
                    PointB = point2
                });
            }

            return Sides;
        }
        /// <summary>
        /// Because cosine is even, a negative angle gives the same result as the matching positive
        /// one.
        /// </summary>
        public double AngledWidth(double angle, double itemwidth)
        {
            if (angle == 0) return itemwidth;
            if (angle <= -90 || angle >= 90) return itemwidth;
            double result;
            double angleRad = angle * Math.PI / 180;
            // Dividing by the cosine of the angle gives the width measured along an angled cut.
            // Width 10 at 60 degrees gives 20. Exactly 0, or -90 and below, or 90 and above,
            // return the width unchanged so the cosine near zero is avoided.
            double cosine = Math.Cos(angleRad);
            result = itemwidth / cosine;
            return result;
        }
        
        /// <summary>
        /// Uses the complement of the absolute angle, so dx = boardwidth / tan(90 - |angle|), which
        /// for a 45 degree angle and width 10 comes out at about 10. Angles 0 and ±90 make the
        /// complement 90 or 0, skip the division and return 0.
        /// </summary>
        public double ShortPointOffset(double angle, double boardwidth)
        {
            double dx = 0;
            try
            {
                var oppositeAngle = 90 - Math.Abs(angle);
                if (oppositeAngle != 90 && oppositeAngle != 0)
                {
                    double oppositeAngleRad = oppositeAngle * Math.PI / 180;

                    var tangent = Math.Tan(oppositeAngleRad);
                    dx = boardwidth / tangent;

                }

            }
            catch
            {

            }
            return dx;
            
        }
        /// <summary>
        /// Percent slope of the longest side. A vertical longest side divides by a zero run and
        /// gives infinity; a side whose two points coincide gives NaN, which LayPolygonFlat checks
        /// for.
        /// </summary>
        public float GetPolygonSlope(List<KeyValuePair<float, float>> polygonpoints)
        {
            List<PolygonSide> sides = GetPolygonSides(polygonpoints);
            var longestside = GetLongestSide(sides);
            if(longestside == null) { return 0; }
            var slope = GetSlope(longestside.PointA, longestside.PointB);
            return slope;

        }
        /// <summary>
        /// Rise over run, rounded to four decimals before scaling by 100, so the result is a
        /// percent with two decimals: (0,0) to (3,1) gives 0.3333, then 33.33. Swapping the points
        /// flips both differences, so the sign is unchanged.
        /// </summary>
        public float GetSlope(KeyValuePair<float, float> pointA, KeyValuePair<float, float> pointB)
        {
            double x1 = pointA.Key;
            double x2 = pointB.Key;
            double y1 = pointA.Value;
            double y2 = pointB.Value;

            var rise = y2 - y1;
            var run = x2 - x1;
            double slopeD = rise / run;
            slopeD = Math.Round(slopeD, 4);
            var slopeF = (float)slopeD;
            return slopeF * 100;
        }
        /// <summary>
        /// Pivots about the bounding-box centre rather than the average of the points. The centre
        /// is taken once before the loop so every point shares the same pivot, and the results are
        /// written back into the given list.
        /// </summary>
        public List<KeyValuePair<float, float>> RotatePolygon(List<KeyValuePair<float, float>> polygon, double angle)
        {
            var centerpoint = GetPolygonCenterPoint(polygon);
            for (var index = 0; index < polygon.Count; index++)
            {
                polygon[index] = RotatePoint(polygon[index], centerpoint, angle);
            }
            return polygon;
        }
        /// <summary>
        /// Moves the point so the centre is the origin, applies the rotation matrix, then moves it
        /// back; rotating (1,0) about (0,0) by 90 gives about (0,1). Everything is done in float,
        /// so results carry small rounding error.
        /// </summary>
        public KeyValuePair<float, float> RotatePoint(KeyValuePair<float, float> point, KeyValuePair<float, float> center, double angle)
        {
            float angleRadians = (float)angle * 0.017453292f;
            float cosTheta = (float)Math.Cos(angleRadians);
            float sinTheta = (float)Math.Sin(angleRadians);
            float newX = (cosTheta * (point.Key - center.Key)) - (sinTheta * (point.Value - center.Value)) + center.Key;
            float newY = (sinTheta * (point.Key - center.Key)) + (cosTheta * (point.Value - center.Value)) + center.Value;
            var rotated = new KeyValuePair<float, float>(newX, newY);
            return rotated;
        
        }
        /// <summary>
        /// Turns both percent slopes into degrees and shifts their difference by 90 toward zero.
        /// With a main slope of 0 and a side from (0,0) to (1,1), the side is 45 degrees, the
        /// difference is -45 and the result is 45. A main angle of 30 against a level side gives 30
        /// - 90 = -60. The side angle is rounded to two decimals and the result is also written to
        /// debug output.
        /// </summary>
        public double Points2CutAngle(double mainslope, KeyValuePair<float, float> point1, KeyValuePair<float, float> point2)
        {
            double cutangle;
            var mainangle = Slope2Degrees(mainslope);
            var slope = GetSlope(point1, point2);
            var sideangle = Slope2Degrees(slope);
            sideangle = Math.Round(sideangle, 2);
            cutangle = mainangle - sideangle;
            cutangle = cutangle > 0 ? cutangle - 90 : cutangle + 90;
            Debug.WriteLine(cutangle);

            return cutangle;
        }
        /// <summary>
        /// Midpoint of the X and Y extents, e.g. (0,0), (4,0), (0,2) give (2,1). Null or empty
        /// input gives the default (0,0).
        /// </summary>
        public KeyValuePair<float, float> GetPolygonCenterPoint(List<KeyValuePair<float, float>> pointFs)
        {
            var centerpoint = new KeyValuePair<float, float>();
            if (pointFs == null) { return centerpoint; }
            if (pointFs.Count == 0) { return centerpoint; }
            float minX = pointFs.Min(m => m.Key);
            float maxX = pointFs.Max(m => m.Key);
            float minY = pointFs.Min(m => m.Value);
            float maxY = pointFs.Max(m => m.Value);
            var sideX = maxX - minX;
            var sideY = maxY - minY;
            centerpoint = new KeyValuePair<float, float>(minX + sideX / 2, minY + sideY / 2);
            return centerpoint;
        }
        /// <summary>
        /// Expects a percent slope: 100 gives atan(1) = 45 degrees. Results lie strictly between
        /// -90 and 90, except that an infinite slope reaches exactly ±90.
        /// </summary>
        public double Slope2Degrees(double slope)
        {
            var radians = Math.Atan(slope / 100);
            var degrees = radians * (180 / Math.PI);
            return degrees;
        }
        /// <summary>
        /// Translates every point so the smallest X and Y become zero without changing the shape,
        /// returning a new list. An empty list makes LINQ Min throw.
        /// </summary>
        public List<KeyValuePair<float,float>> ZeroQuandrant(List<KeyValuePair<float,float>> points)
        {
            var minX = points.Min(m => m.Key);
            var minY = points.Min(m=>m.Value);
            var lowerleft = points.Select(s => new KeyValuePair<float, float>(s.Key - minX, s.Value - minY)).ToList();
            return lowerleft;
        }
        /// <summary>
        /// Key holds the X extent and Value the Y extent of the bounding box.
        /// </summary>
        public KeyValuePair <double,double> GetPolygonOverallDimensions(List<KeyValuePair<float,float>> polygonpoints)
        {
            double minX = polygonpoints.Min(m => m.Key);
            double maxX = polygonpoints.Max(m => m.Key);
            double minY = polygonpoints.Min(m => m.Value);
            double maxY = polygonpoints.Max(m => m.Value);
            var sideX = maxX - minX;
            var sideY = maxY - minY;
            var result = new KeyValuePair<double, double>(sideX, sideY);
            return result;
        }
        /// <summary>
        /// Negates every Y to mirror across the X axis, then ZeroQuandrant moves the result back to
        /// non-negative coordinates. Point order is kept, so the winding direction reverses. Empty
        /// input returns null.
        /// </summary>
        public List<KeyValuePair<float, float>> FlipVertically(List<KeyValuePair<float, float>> original)
        {
            if (original.Count == 0) return null;
            var list = new KeyValuePair<float, float>[original.Count];

            for (var index=0;index<original.Count; index++)
            {
                list[index] = new KeyValuePair<float, float>(original[index].Key, (-1) * original[index].Value);
            }
            var newlist = ZeroQuandrant(list.ToList());
            return newlist;
        }
        public double Hypotenuse(double rise, double run)
        {
            return Math.Sqrt((rise * rise) + (run * run));
        }
        /// <summary>
        /// For each point of A, takes the first not-yet-used point of B that matches after rounding
        /// both coordinates to two decimals, so each point of B is matched at most once. For
        /// example (1.004, 2) matches (1.0, 2.001).
        /// </summary>
        public bool HasMatchingPoints(List<KeyValuePair<float, float>> pointFs_A, List<KeyValuePair<float, float>> pointFs_B)
        {
            if (pointFs_A.Count != pointFs_B.Count) return false;

            //BIG ASSUMPTION THAT LIST ORDER IS RESPECTED
            var pointFsC = new List<KeyValuePair<float, float>>(); //order referenced from Pointfs_B
            // Works on a copy so the caller's B list is not shortened. The break right after
            // Remove is required, because going on enumerating a list after changing it throws.
            var pointFsSub = new List<KeyValuePair<float, float>>(pointFs_B);
            var decimalplace = 2;
            foreach (var pointfA in pointFs_A)
            {
                foreach (var pointfB in pointFsSub)
                {
                    if (Math.Round(pointfA.Key, decimalplace) == Math.Round(pointfB.Key, decimalplace) &&
                        Math.Round(pointfA.Value, decimalplace) == Math.Round(pointfB.Value, decimalplace))
                    {
                        pointFsC.Add(pointfB);
                        pointFsSub.Remove(pointfB);
                        break;
                    }
                }
            }

            if (pointFs_A.Count != pointFsC.Count) return false;
            for (var index = 0; index < pointFs_A.Count; index++)
            {
                if (Math.Round(pointFs_A[index].Key, decimalplace) != Math.Round(pointFsC[index].Key, decimalplace)) return false;
                if (Math.Round(pointFs_A[index].Value, decimalplace) != Math.Round(pointFsC[index].Value, decimalplace)) return false;
            }
            pointFs_B = pointFsC;
            return true;
        }
        /// <summary>
        /// Negates every X to mirror across the Y axis, then shifts back with ZeroQuandrant. There
        /// is no empty check here, so an empty list reaches Min and throws.
        /// </summary>
        public List<KeyValuePair<float, float>> FlipHorizontally(List<KeyValuePair<float, float>> original)
        {
            var list = new KeyValuePair<float, float>[original.Count];

            for (var index = 0; index < original.Count; index++)
            {
                list[index] = new KeyValuePair<float, float>((-1) * original[index].Key, original[index].Value);
            }
            var newlist = ZeroQuandrant(list.ToList());
            return newlist;
        }
        /// <summary>
        /// Same arithmetic as Points2CutAngle, except the side angle is not rounded to two decimals
        /// and nothing goes to debug output, so the fractional part can differ.
        /// </summary>
        public double PointFs2CutAngle(double mainslope, KeyValuePair<float, float> point1, KeyValuePair<float, float> point2)
        {
            double cutangle;
            var mainangle = Slope2Degrees(mainslope);
            var slope = GetSlope(point1, point2);
            var sideangle = Slope2Degrees(slope);
            cutangle = mainangle - sideangle;
            cutangle = cutangle > 0 ? cutangle - 90 : cutangle + 90;
         
            return cutangle;
            
        }
        
        /// <summary>
        /// The first rotation aims to make the longest side vertical and the 270 degree turn then
        /// makes it horizontal. A 30 degree side is turned 60 to 90, then 270 to 360, which is
        /// level. An already vertical side has infinite slope and 90 degrees, so it is turned 90
        /// straight to 180. Because GetSlope rounds to four decimals, small float error left after
        /// rotation still counts as 0.
        /// </summary>
        public List<KeyValuePair<float, float>> LayPolygonFlat(List<KeyValuePair<float, float>> points)
        {
            var slope = GetPolygonSlope(points);
            if (double.IsNaN(slope))
            {
                return points;
            }
            if (slope != 0)
            {
                //rotate so the longest side lays at 0 or 90 degrees
                var rotationAngle = Slope2Degrees(slope);
                if (rotationAngle != 90)
                {
                    rotationAngle = 90 - rotationAngle;
                }
                points = RotatePolygon(points, rotationAngle);
                slope = GetPolygonSlope(points);
                //we may have a vertical rotation, rotate by 90deg to make horizal
                if (slope != 0)
                {
                    rotationAngle = Slope2Degrees(slope);
                    points = RotatePolygon(points, 270);
                    slope = GetPolygonSlope(points);

                }
                if (slope != 0)
                {
                    // On failure the rotated points are returned without the shift to the origin.
                    Debug.WriteLine("Error laying polygon flat");
                    return points;
                }
            }
            points = ZeroQuandrant(points);

            return points;
        }
        /// <summary>
        /// X extent after laying flat, which is the extent along the longest side. The input list
        /// is rotated in place along the way.
        /// </summary>
        public double GetPolygonHorizontalLengthFlat(List<KeyValuePair<float, float>> polygon)
        {
            var flat = this.LayPolygonFlat(polygon);
            var maxX = flat.Max(m => m.Key);
            var minX = flat.Min(m => m.Key);
            double sideLength = maxX-minX;
          
            return sideLength;
        }
        /// <summary>
        /// Compares rounded percent slopes exactly, so slopes that agree to two decimals of percent
        /// count as parallel. The direction a side is traversed does not change its slope.
        /// </summary>
        public bool AreSidesParallel(PolygonSide polygonSide1, PolygonSide polygonSide2)
        {
            var slope1 = GetSlope(polygonSide1.PointA, polygonSide1.PointB);
            var slope2 = GetSlope(polygonSide2.PointA, polygonSide2.PointB);
            var result = slope1 == slope2;
            return result;
            
        }
        public double GetPolygonVerticalHeightFlat(List<KeyValuePair<float, float>> polygon)
        {
            var flat = this.LayPolygonFlat(polygon);
            var maxY = flat.Max(m => m.Value);
            var minY = flat.Min(m => m.Value);
            double sideLength = maxY - minY;

            return sideLength;
        }
        /// <summary>
        /// Compares the slope from endpoint1 to the check point with the line's slope, using exact
        /// float equality. There is no bounds test, so a point on the extension beyond either
        /// endpoint also counts.
        /// </summary>
        public bool PointIsOnLine(KeyValuePair<float, float> endPoint1, KeyValuePair<float, float> endPoint2, KeyValuePair<float, float> checkPoint)
        {
            float s1Slope = (checkPoint.Value - endPoint1.Value) / (float)(checkPoint.Key - endPoint1.Key);
            float s2Slope = (float)(endPoint2.Value - endPoint1.Value) / (float)(endPoint2.Key - endPoint1.Key);
            var result = s1Slope == s2Slope;
            return result;
        }
        /// <summary>
        /// True only when both ends of the second line lie on the infinite line through the first.
        /// </summary>
        public bool LinesAreColinear(KeyValuePair<float, float> line1PointA, KeyValuePair<float, float> line1PointB, KeyValuePair<float, float> line2PointA, KeyValuePair<float, float> line2PointB)
        {
            var isOnLine = this.PointIsOnLine(line1PointA, line1PointB, line2PointA);
            if (!isOnLine) return false;
            isOnLine = this.PointIsOnLine(line1PointA, line1PointB, line2PointB);
            if (!isOnLine) return false;
            return true;
        }
        /// <summary>
        /// "H" when the X extent is at least the Y extent, so a square counts as horizontal; empty
        /// input gives "".
        /// </summary>
        public string PolygonPoints2ElevationOrientation(List<KeyValuePair<float, float>> PolygonPoints)
        {
            if (PolygonPoints.Count == 0) return "";
            float minY = PolygonPoints.Min(m => m.Value);
            float maxY = PolygonPoints.Max(m => m.Value);
            float minX = PolygonPoints.Min(m => m.Key);
            float maxX = PolygonPoints.Max(m => m.Key);
            double height = maxY - minY;
            double length = maxX - minX;
            if (height <= length)
            {
                return "H";
            }
            else
            {
                return "V";
            }
        }
        /// <summary>
        /// Takes the absolute top and bottom Y and compares them with 0 and the depth using exact
        /// equality. With depth 10, Y from -10 to 0 spans the full depth and gives "". Y from -10
        /// to -4 gives "DN", and Y from -6 to 0 gives "UP". Anything else, or a missing depth,
        /// gives "".
        /// </summary>
        public string PolygonPoints2PlanViewOrientation(List<KeyValuePair<float, float>> PolygonPoints, double? StructureDepth)
        {
            if (!StructureDepth.HasValue) return "";
            if (PolygonPoints.Count == 0) return "";
            float minY = PolygonPoints.Min(m => m.Value);
            float maxY = PolygonPoints.Max(m => m.Value);
            float minX = PolygonPoints.Min(m => m.Key);
            float maxX = PolygonPoints.Max(m => m.Key);
            var totalX = Math.Abs(maxX - minX);
            var totalY = Math.Abs(maxY - minY);
            var depthPointTop = Math.Abs(maxY);
            var depthPointBottom = Math.Abs(minY);
            if (depthPointTop == 0 && depthPointBottom == StructureDepth.Value) { return ""; }
            if ((depthPointBottom == StructureDepth) == true)
            {
                return "DN";
            }
            else if (depthPointTop == 0)
            {
                return "UP";
            }
            return "";
        }

        /// <summary>
        /// Segments are (start, end) pairs, and sentinels at both boundaries let the first gap
        /// start at lowboundary and the last end at highboundary. For boundaries 0 to 10 and
        /// segments (2,4), (3,5), (7,8), the result is (0,2), (5,7), (8,10). Null or empty input
        /// returns null rather than the whole range.
        /// </summary>
        public List<KeyValuePair<float, float>> FindGapSegments(List<KeyValuePair<float, float>> filledSegments, float lowboundary, float highboundary)
        {         
            if (filledSegments == null) return null;
            if (filledSegments.Count == 0) return null;
            
            // ToList makes a new list, so the following Insert and Add leave the caller's list
            // alone. Among equal starts the longer segment comes first, so its end raises
            // previousHigh first.
            filledSegments = filledSegments.OrderBy(o => o.Key).ThenByDescending(o => o.Value).ToList();
            var results = new List<KeyValuePair<float, float>>();
            filledSegments.Insert(0, new KeyValuePair<float, float>(lowboundary, lowboundary));
            filledSegments.Add(new KeyValuePair<float, float>(highboundary, highboundary));
            var previousHigh = lowboundary;

            for (var index = 0; index < filledSegments.Count - 1; index++)
            {
                var leftPoint = filledSegments[index].Value;
                // A segment ending below the highest end reached so far lies inside an earlier,
                // wider segment, so the next gap can only start at that highest end. previousHigh
                // starts at lowboundary, so no gap starts below the boundary.
                if (leftPoint < previousHigh) leftPoint = previousHigh;
                previousHigh = leftPoint;
                var rightPoint = filledSegments[index + 1].Key;
                // Clamping stops a segment that begins past the range from producing a gap beyond
                // highboundary.
                if (rightPoint > highboundary) rightPoint = highboundary;
                // Overlapping segments (right below left) and touching segments (zero width,
                // skipped below) produce no gap.
                if (rightPoint < leftPoint) continue;

                var segmentWidth = rightPoint - leftPoint;
                if (segmentWidth <= 0) continue;
                
                var gap = new KeyValuePair<float, float>(leftPoint, leftPoint + segmentWidth);
                results.Add(gap);

            }
            return results;
        }
    }
    
}
