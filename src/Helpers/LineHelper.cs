/*
 * Classifies where a point lies relative to the segment from pt1 to pt2, within a per-axis
 * tolerance, and returns the foot of its perpendicular on the segment's line. Each public overload
 * takes the tolerance's magnitude and then routes to one of three cases: ends that coincide within
 * tolerance, ends with exactly equal X, or the general case. The general case finds the foot by
 * the law of cosines. It then ORs a flag for where the foot lies along the segment
 * (TypeOfFootInLine) with a flag for whether the point is on the line or on which side
 * (GetAngleFlagOfLine). The float and double members are parallel copies of the same logic and
 * share no state.
 */
namespace Garveren.Fenvazo.Helpers
{
    using System;
    using System.Drawing;

    public class LineHelper
    {
        /// <summary>
        /// Each member is a distinct bit so results are ORed together. Outside the coinciding-ends
        /// case, a result holds IsFrom and/or IsTo, or one of OverFrom, BetweenFromTo and OverTo,
        /// plus one of Flag_InLine, Flag_Angle_LT_PI and Flag_Angle_GT_PI. Combined results rarely
        /// equal a single member, so test them with a mask or HasFlag.
        /// </summary>
        [Flags]
        public enum PosType
        {
            /// <summary>
            /// Returned only when the segment's ends coincide within tolerance and the point is not
            /// within tolerance of pt1; the foot is then (0, 0).
            /// </summary>
            Unknown = 0,
            BetweenFromTo = 256,
            /// <summary>
            /// The foot lies behind pt1, on the side away from pt2.
            /// </summary>
            OverFrom = 0x10000,
            IsFrom = 0x1000,
            IsTo = 0x10,
            /// <summary>
            /// The foot lies past pt2 in the direction from pt1.
            /// </summary>
            OverTo = 1,
            /// <summary>
            /// The two side flags: seen from pt1, the angle from the segment to the point is below
            /// π (LT) or at least π (GT).
            /// </summary>
            Flag_Angle_GT_PI = 0x200000,
            Flag_Angle_LT_PI = 0x400000,
            /// <summary>
            /// The point is within tolerance of its foot on both axes, so it lies on the segment's
            /// infinite line; this takes the place of the side flags.
            /// </summary>
            Flag_InLine = 0x100000
        }

        /// <summary>
        /// Splits the points into coordinates for the float overload and packs the foot back into a
        /// PointF.
        /// </summary>
        public static PosType GetPointPoisition(PointF pt, PointF pt1, PointF pt2, float allowDiff, out PointF foot)
        {
            float xFoot;
            float yFoot;
            PosType type = GetPointPoisition(pt.X, pt.Y, pt1.X, pt1.Y, pt2.X, pt2.Y, allowDiff, out xFoot, out yFoot);
            foot = new PointF(xFoot, yFoot);
            return type;
        }

        /// <summary>
        /// The special cases are tried only when the segment's X spread is within tolerance. A
        /// small but nonzero X spread still takes the general path, so the vertical shortcut
        /// handles only exactly equal X values.
        /// </summary>
        public static PosType GetPointPoisition(float x, float y, float x1, float y1, float x2, float y2, float allowDiff, out float xFoot, out float yFoot)
        {
            // A negative tolerance acts as its magnitude, so every later <= test compares against
            // a non-negative bound.
            allowDiff = Math.Abs(allowDiff);
            float x2Dif1 = x2 - x1;
            float y2Dif1 = y2 - y1;
            if (Math.Abs(x2Dif1) <= allowDiff)
            {
                if (Math.Abs(y2Dif1) <= allowDiff)
                {
                    return WhilePt1SameAsPt2(x, y, x1, y1, x2, y2, allowDiff, out xFoot, out yFoot);
                }
                if (0f == x2Dif1)
                {
                    return WhileVerticalToX(x, y, x1, y1, y2, allowDiff, out xFoot, out yFoot);
                }
            }
            // Because the tolerance is non-negative, a zero x2Dif1 always enters the branch above,
            // so the general path never receives x2Dif1 of zero or a zero-length segment.
            return GetAsGeneral(x, y, x1, y1, x2, y2, allowDiff, out xFoot, out yFoot);
        }

        /// <summary>
        /// Applies the law of cosines to the triangle pt1, pt2, point to get the cosine at pt1,
        /// then the signed distance from pt1 to the foot. Example: pt1 (0,0), pt2 (4,0), point
        /// (2,3): squares 13, 16 and 13 give cos = 16 / (2·4·3.606) ≈ 0.555, a distance of
        /// 3.606·0.555 = 2 and a foot of (2,0).
        /// </summary>
        private static PosType GetAsGeneral(float x, float y, float x1, float y1, float x2, float y2, float allowDiff, out float xFoot, out float yFoot)
        {
            float xDif1 = x - x1;
            float yDif1 = y - y1;
            float disSqPtTo1 = (xDif1 * xDif1) + (yDif1 * yDif1);
            float disPtTo1 = (float) Math.Sqrt(disSqPtTo1);
            // A point within tolerance of pt1 returns early, before disPtTo1, which can be zero
            // here, is used as a divisor.
            if ((Math.Abs(xDif1) <= allowDiff) && (Math.Abs(yDif1) <= allowDiff))
            {
                xFoot = x;
                yFoot = y;
                return (PosType.Flag_InLine | PosType.IsFrom);
            }
            float x2Dif1 = x2 - x1;
            float y2Dif1 = y2 - y1;
            float disSq2To1 = (x2Dif1 * x2Dif1) + (y2Dif1 * y2Dif1);
            float dis2To1 = (float) Math.Sqrt(disSq2To1);
            float xDif2 = x - x2;
            float yDif2 = y - y2;
            float disSqPtTo2 = (xDif2 * xDif2) + (yDif2 * yDif2);
            float cosOfAgl1 = (((disSq2To1 + disSqPtTo1) - disSqPtTo2) / ((2f * dis2To1) * disPtTo1));
            // Rounding can push the ratio slightly outside [-1, 1] when the point is nearly on the
            // line; clamping keeps the projected distance no longer than the point's distance to
            // pt1.
            if (cosOfAgl1 > 1f)
            {
                cosOfAgl1 = 1f;
            }
            else if (cosOfAgl1 < -1f)
            {
                cosOfAgl1 = -1f;
            }
            // This is positive when the foot is ahead of pt1 toward pt2 and negative when it is
            // behind.
            float disFtTo1 = disPtTo1 * cosOfAgl1;
            // The foot is pt1 moved disFtTo1 along the unit direction (x2Dif1, y2Dif1) / dis2To1.
            xFoot = x1 + ((x2Dif1 * disFtTo1) / dis2To1);
            yFoot = y1 + ((y2Dif1 * disFtTo1) / dis2To1);
            PosType type = TypeOfFootInLine(allowDiff, x1, y1, x2, y2, xFoot, yFoot, dis2To1, disFtTo1, cosOfAgl1);
            PosType type2 = GetAngleFlagOfLine(x, y, allowDiff, xFoot, yFoot, x2Dif1, y2Dif1, xDif1, yDif1);
            return (type | type2);
        }

        /// <summary>
        /// Compares the point with its foot to decide whether it is on the line. Off the line, it
        /// compares the direction of pt1→point with that of pt1→pt2. With Y increasing upward,
        /// Flag_Angle_LT_PI means the point is counterclockwise of the segment's direction, the
        /// same convention the vertical path uses.
        /// </summary>
        private static PosType GetAngleFlagOfLine(float x, float y, float allowDiff, float xFoot, float yFoot, float x2Dif1, float y2Dif1, float xDif1, float yDif1)
        {
            PosType angle = PosType.Unknown;
            if ((Math.Abs(xFoot - x) <= allowDiff) && (Math.Abs(yFoot - y) <= allowDiff))
            {
                angle = PosType.Flag_InLine;
            }
            else
            {
                // Atan of a ratio yields only (-π/2, π/2), so the following shifts map both angles
                // onto 0..2π before they are compared: each angle is turned by π when its own X
                // difference is not negative, which leaves both off by the same π.
                float angleOfLine = (float) Math.Atan(y2Dif1 / x2Dif1);
                if (angleOfLine < 0f)
                {
                    angleOfLine += 6.2831855f;
                }
                if (0f < x2Dif1)
                {
                    angleOfLine += 3.1415927f;
                }
                if (angleOfLine > 2 * Math.PI)
                {
                    angleOfLine -= 6.2831855f;
                }
                // xDif1 can be zero here for a point straight above or below pt1. Float division
                // then gives ±infinity and Atan returns ±π/2, so no exception occurs.
                float angleOfPt = (float) Math.Atan(yDif1 / xDif1);
                if (angleOfPt < 0f)
                {
                    angleOfPt += 6.2831855f;
                }
                if (0f <= xDif1)
                {
                    angleOfPt += 3.1415927f;
                }
                if (angleOfPt > 2 * Math.PI)
                {
                    angleOfPt -= 6.2831855f;
                }
                // Continuing the example: the line angle is 0 + π = π and the point angle is
                // atan(1.5) + π ≈ 4.124. Their difference is ≈ 0.983 < π, which gives
                // Flag_Angle_LT_PI.
                float angleDiff = angleOfPt - angleOfLine;
                // Wrapping keeps the difference in [0, 2π), so the half-turn test separates the
                // two sides; exactly π falls to GT.
                if (angleDiff < 0f)
                {
                    angleDiff += 6.2831855f;
                }
                if (angleDiff < Math.PI)
                {
                    angle = PosType.Flag_Angle_LT_PI;
                }
                else
                {
                    angle = PosType.Flag_Angle_GT_PI;
                }
            }
            return angle;
        }

        /// <summary>
        /// Snaps the foot to an end when it is within tolerance of pt1 or pt2, and both flags are
        /// set when the ends are within twice the tolerance of each other. Otherwise the cosine
        /// sign and projected length choose the range. Example with segment length 4: a projection
        /// of 6 gives OverTo, 2 gives BetweenFromTo and a negative cosine gives OverFrom.
        /// </summary>
        private static PosType TypeOfFootInLine(float allowDiff, float x1, float y1, float x2, float y2, float xFoot, float yFoot, float dis2To1, float disFtTo1, float cosOfAgl1)
        {
            PosType type = PosType.Unknown;
            if ((Math.Abs(xFoot - x1) <= allowDiff) && (Math.Abs(yFoot - y1) <= allowDiff))
            {
                type |= PosType.IsFrom;
            }
            if ((Math.Abs(xFoot - x2) <= allowDiff) && (Math.Abs(yFoot - y2) <= allowDiff))
            {
                type |= PosType.IsTo;
            }
            // A cosine of exactly zero never reaches the OverFrom branch, because it places the
            // foot exactly on pt1, where IsFrom is already set.
            if (PosType.Unknown == type)
            {
                if (0f < cosOfAgl1)
                {
                    if (disFtTo1 > dis2To1)
                    {
                        type = PosType.OverTo;
                    }
                    else
                    {
                        type = PosType.BetweenFromTo;
                    }
                }
                else
                {
                    type = PosType.OverFrom;
                }
            }
            return type;
        }

        /// <summary>
        /// Handles ends with exactly equal X: the foot is (x1, y), and its Y is snapped to an end
        /// when within tolerance. The side comes straight from X relative to x1 and is flipped by
        /// the segment's direction to match GetAngleFlagOfLine. Example: pt1 (0,0), pt2 (0,5) and
        /// point (-1,2) give BetweenFromTo | Flag_Angle_LT_PI.
        /// </summary>
        private static PosType WhileVerticalToX(float x, float y, float x1, float y1, float y2, float allowDiff, out float xFoot, out float yFoot)
        {
            xFoot = x1;
            PosType type = WhileVerticalToX(y, y1, y2, allowDiff, out yFoot);
            if (Math.Abs(x - xFoot) <= allowDiff)
            {
                return (type | PosType.Flag_InLine);
            }
            // With y2 above y1 a point of smaller x is on the LT side and one of larger x on the GT
            // side; with y2 below y1 the other way round, as on the general path.
            if (y2 > y1)
            {
                if (x < xFoot)
                {
                    return (type | PosType.Flag_Angle_LT_PI);
                }
                return (type | PosType.Flag_Angle_GT_PI);
            }
            if (x > xFoot)
            {
                return (type | PosType.Flag_Angle_LT_PI);
            }
            return (type | PosType.Flag_Angle_GT_PI);
        }

        /// <summary>
        /// y1 is tested before y2, so a Y within tolerance of both ends reports only IsFrom. For a
        /// downward segment with y1 5 and y2 1, a Y of 7 gives OverFrom, 0 gives OverTo and 3 gives
        /// BetweenFromTo.
        /// </summary>
        private static PosType WhileVerticalToX(float y, float y1, float y2, float allowDiff, out float yFoot)
        {
            PosType type = PosType.Unknown;
            yFoot = y;
            if (Math.Abs(y - y1) <= allowDiff)
            {
                yFoot = y1;
                type = PosType.IsFrom;
            }
            else if (Math.Abs(y - y2) <= allowDiff)
            {
                yFoot = y2;
                type = PosType.IsTo;
            }
            else if (y2 > y1)
            {
                if (y < y1)
                {
                    type = PosType.OverFrom;
                }
                else if (y > y2)
                {
                    type = PosType.OverTo;
                }
                else
                {
                    type = PosType.BetweenFromTo;
                }
            }
            else if (y > y1)
            {
                type = PosType.OverFrom;
            }
            else if (y < y2)
            {
                type = PosType.OverTo;
            }
            else
            {
                type = PosType.BetweenFromTo;
            }
            return type;
        }

        /// <summary>
        /// Treats the segment as one point and compares the point with pt1 only. A match sets all
        /// four position flags plus Flag_InLine and puts the foot at the ends' midpoint; any other
        /// point gets Unknown with a placeholder foot of (0, 0).
        /// </summary>
        private static PosType WhilePt1SameAsPt2(float x, float y, float x1, float y1, float x2, float y2, float allowDiff, out float xFoot, out float yFoot)
        {
            if ((Math.Abs(x - x1) <= allowDiff) && (Math.Abs(y - y1) <= allowDiff))
            {
                xFoot = (x1 + x2) / 2f;
                yFoot = (y1 + y2) / 2f;
                return (PosType.Flag_InLine | PosType.IsFrom | PosType.IsTo | PosType.BetweenFromTo);
            }
            xFoot = 0f;
            yFoot = 0f;
            return PosType.Unknown;
        }

        /// <summary>
        /// Double-precision counterpart with the same routing. Overload resolution selects it for
        /// double arguments, and it calls only the double helpers.
        /// </summary>
        public static PosType GetPointPoisition(double x, double y, double x1, double y1, double x2, double y2, double allowDiff, out double xFoot, out double yFoot)
        {
            allowDiff = Math.Abs(allowDiff);
            double x2Dif1 = x2 - x1;
            double y2Dif1 = y2 - y1;
            if (Math.Abs(x2Dif1) <= allowDiff)
            {
                if (Math.Abs(y2Dif1) <= allowDiff)
                {
                    return WhilePt1SameAsPt2(x, y, x1, y1, x2, y2, allowDiff, out xFoot, out yFoot);
                }
                if (0.0 == x2Dif1)
                {
                    return WhileVerticalToX(x, y, x1, y1, y2, allowDiff, out xFoot, out yFoot);
                }
            }
            return GetAsGeneral(x, y, x1, y1, x2, y2, allowDiff, out xFoot, out yFoot);
        }

        /// <summary>
        /// Same computation as the float version; the early return again keeps a zero disPtTo1 out
        /// of the divisor.
        /// </summary>
        private static PosType GetAsGeneral(double x, double y, double x1, double y1, double x2, double y2, double allowDiff, out double xFoot, out double yFoot)
        {
            double xDif1 = x - x1;
            double yDif1 = y - y1;
            double disSqPtTo1 = (xDif1 * xDif1) + (yDif1 * yDif1);
            double disPtTo1 = Math.Sqrt(disSqPtTo1);
            if ((Math.Abs(xDif1) <= allowDiff) && (Math.Abs(yDif1) <= allowDiff))
            {
                xFoot = x;
                yFoot = y;
                return (PosType.Flag_InLine | PosType.IsFrom);
            }
            double x2Dif1 = x2 - x1;
            double y2Dif1 = y2 - y1;
            double disSq2To1 = (x2Dif1 * x2Dif1) + (y2Dif1 * y2Dif1);
            double dis2To1 = Math.Sqrt(disSq2To1);
            double xDif2 = x - x2;
            double yDif2 = y - y2;
            double disSqPtTo2 = (xDif2 * xDif2) + (yDif2 * yDif2);
            double cosOfAgl1 = (((disSq2To1 + disSqPtTo1) - disSqPtTo2) / (((2.0 * dis2To1) * disPtTo1)));
            if (cosOfAgl1 > 1.0)
            {
                cosOfAgl1 = 1.0;
            }
            else if (cosOfAgl1 < -1.0)
            {
                cosOfAgl1 = -1.0;
            }
            double disFtTo1 = disPtTo1 * cosOfAgl1;
            xFoot = x1 + ((x2Dif1 * disFtTo1) / dis2To1);
            yFoot = y1 + ((y2Dif1 * disFtTo1) / dis2To1);
            PosType type = TypeOfFootInLine(allowDiff, x1, y1, x2, y2, xFoot, yFoot, dis2To1, disFtTo1, cosOfAgl1);
            PosType type2 = GetAngleFlagOfLine(x, y, allowDiff, xFoot, yFoot, x2Dif1, y2Dif1, xDif1, yDif1);
            return (type | type2);
        }

        /// <summary>
        /// Same angle comparison as the float version, with its 2π and π values taken from Math.PI.
        /// </summary>
        private static PosType GetAngleFlagOfLine(double x, double y, double allowDiff, double xFoot, double yFoot, double x2Dif1, double y2Dif1, double xDif1, double yDif1)
        {
            PosType angle = PosType.Unknown;
            if ((Math.Abs(xFoot - x) <= allowDiff) && (Math.Abs(yFoot - y) <= allowDiff))
            {
                angle = PosType.Flag_InLine;
            }
            else
            {
                double angleOfLine = Math.Atan(y2Dif1 / x2Dif1);
                if (angleOfLine < 0.0)
                {
                    angleOfLine += 2 * Math.PI;
                }
                if (0.0 < x2Dif1)
                {
                    angleOfLine += Math.PI;
                }
                if (angleOfLine > 2 * Math.PI)
                {
                    angleOfLine -= 2 * Math.PI;
                }
                double angleOfPt = Math.Atan(yDif1 / xDif1);
                if (angleOfPt < 0.0)
                {
                    angleOfPt += 2 * Math.PI;
                }
                if (0.0 <= xDif1)
                {
                    angleOfPt += Math.PI;
                }
                if (angleOfPt > 2 * Math.PI)
                {
                    angleOfPt -= 2 * Math.PI;
                }
                double angleDiff = angleOfPt - angleOfLine;
                if (angleDiff < 0.0)
                {
                    angleDiff += 2 * Math.PI;
                }
                if (angleDiff < Math.PI)
                {
                    angle = PosType.Flag_Angle_LT_PI;
                }
                else
                {
                    angle = PosType.Flag_Angle_GT_PI;
                }
            }
            return angle;
        }

        /// <summary>
        /// Same end snapping and range choice as the float version.
        /// </summary>
        private static PosType TypeOfFootInLine(double allowDiff, double x1, double y1, double x2, double y2, double xFoot, double yFoot, double dis2To1, double disFtTo1, double cosOfAgl1)
        {
            PosType type = PosType.Unknown;
            if ((Math.Abs(xFoot - x1) <= allowDiff) && (Math.Abs(yFoot - y1) <= allowDiff))
            {
                type |= PosType.IsFrom;
            }
            if ((Math.Abs(xFoot - x2) <= allowDiff) && (Math.Abs(yFoot - y2) <= allowDiff))
            {
                type |= PosType.IsTo;
            }
            if (PosType.Unknown == type)
            {
                if (0.0 < cosOfAgl1)
                {
                    if (disFtTo1 > dis2To1)
                    {
                        type = PosType.OverTo;
                    }
                    else
                    {
                        type = PosType.BetweenFromTo;
                    }
                }
                else
                {
                    type = PosType.OverFrom;
                }
            }
            return type;
        }

        /// <summary>
        /// Same vertical handling as the float version, including the direction-dependent side
        /// flip.
        /// </summary>
        private static PosType WhileVerticalToX(double x, double y, double x1, double y1, double y2, double allowDiff, out double xFoot, out double yFoot)
        {
            xFoot = x1;
            PosType type = WhileVerticalToX(y, y1, y2, allowDiff, out yFoot);
            if (Math.Abs(x - xFoot) <= allowDiff)
            {
                return (type | PosType.Flag_InLine);
            }
            if (y2 > y1)
            {
                if (x < xFoot)
                {
                    return (type | PosType.Flag_Angle_LT_PI);
                }
                return (type | PosType.Flag_Angle_GT_PI);
            }
            if (x > xFoot)
            {
                return (type | PosType.Flag_Angle_LT_PI);
            }
            return (type | PosType.Flag_Angle_GT_PI);
        }

        /// <summary>
        /// Same Y classification as the float version, with y1 tested first.
        /// </summary>
        private static PosType WhileVerticalToX(double y, double y1, double y2, double allowDiff, out double yFoot)
        {
            PosType type = PosType.Unknown;
            yFoot = y;
            if (Math.Abs(y - y1) <= allowDiff)
            {
                yFoot = y1;
                type = PosType.IsFrom;
            }
            else if (Math.Abs(y - y2) <= allowDiff)
            {
                yFoot = y2;
                type = PosType.IsTo;
            }
            else if (y2 > y1)
            {
                if (y < y1)
                {
                    type = PosType.OverFrom;
                }
                else if (y > y2)
                {
                    type = PosType.OverTo;
                }
                else
                {
                    type = PosType.BetweenFromTo;
                }
            }
            else if (y > y1)
            {
                type = PosType.OverFrom;
            }
            else if (y < y2)
            {
                type = PosType.OverTo;
            }
            else
            {
                type = PosType.BetweenFromTo;
            }
            return type;
        }

        /// <summary>
        /// Same single-point handling as the float version; a point away from pt1 gets Unknown and
        /// a foot of (0, 0).
        /// </summary>
        private static PosType WhilePt1SameAsPt2(double x, double y, double x1, double y1, double x2, double y2, double allowDiff, out double xFoot, out double yFoot)
        {
            if ((Math.Abs(x - x1) <= allowDiff) && (Math.Abs(y - y1) <= allowDiff))
            {
                xFoot = (x1 + x2) / 2.0;
                yFoot = (y1 + y2) / 2.0;
                return (PosType.Flag_InLine | PosType.IsFrom | PosType.IsTo | PosType.BetweenFromTo);
            }
            xFoot = 0.0;
            yFoot = 0.0;
            return PosType.Unknown;
        }
    }
}
