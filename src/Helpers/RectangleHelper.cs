/*
 * Turns two opposite corner points, given in any order or along either diagonal, into a rectangle
 * with non-negative size; the int and float overloads follow identical steps.
 */
namespace Garveren.Fenvazo.Helpers
{
    using System;
    using System.Drawing;

    public static class RectangleHelper
    {
        /// <summary>
        /// The difference signs pick the smaller X and smaller Y as the location. Example: pt1
        /// (10,2) and pt2 (4,8) give a size of (-6,6), so the location is (4,2) and the size (6,6).
        /// Equal points give an empty rectangle at pt2.
        /// </summary>
        public static Rectangle BuildRectangle(Point pt1, Point pt2)
        {
            Rectangle rect = Rectangle.Empty;
            Size size = new Size(pt2.X - pt1.X, pt2.Y - pt1.Y);
            if (size.Width > 0)
            {
                if (size.Height > 0)
                {
                    rect.Location = pt1;
                }
                else
                {
                    rect.Location = new Point(pt1.X, pt2.Y);
                }
            }
            else if (size.Height > 0)
            {
                rect.Location = new Point(pt2.X, pt1.Y);
            }
            else
            {
                rect.Location = pt2;
            }
            rect.Size = new Size(Math.Abs(size.Width), Math.Abs(size.Height));
            return rect;
        }

        /// <summary>
        /// A zero difference counts as not positive, so that coordinate comes from pt2, which
        /// equals pt1 there.
        /// </summary>
        public static RectangleF BuildRectangle(PointF pt1, PointF pt2)
        {
            RectangleF rect = RectangleF.Empty;
            SizeF size = new SizeF(pt2.X - pt1.X, pt2.Y - pt1.Y);
            if (size.Width > 0f)
            {
                if (size.Height > 0f)
                {
                    rect.Location = pt1;
                }
                else
                {
                    rect.Location = new PointF(pt1.X, pt2.Y);
                }
            }
            else if (size.Height > 0f)
            {
                rect.Location = new PointF(pt2.X, pt1.Y);
            }
            else
            {
                rect.Location = pt2;
            }
            rect.Size = new SizeF(Math.Abs(size.Width), Math.Abs(size.Height));
            return rect;
        }
    }
}
