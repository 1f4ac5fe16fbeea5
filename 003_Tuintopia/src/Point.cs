/*
 * Grid coordinate fixed at construction, parsed from "x,y" text, that can step row by row through
 * a one-based field.
 */
using System;

namespace Tuintopia
{
    class Point
    {
        private int x;
        private int y;

        public Point(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public int GetX()
        {
            return x;
        }

        public int GetY()
        {
            return y;
        }

        /// <summary>
        /// Moves x right, wrapping to 1 on the next y past x_count, and returns null past y_count;
        /// e.g. (3, 1) with x_count 3 gives (1, 2).
        /// </summary>
        public Point Next(int x_count, int y_count)
        {
            Point next = new Point(x, y);
            next.x++;
            if (next.x > x_count)
            {
                next.x = 1;
                next.y++;
            }
            if (next.y > y_count)
                return null;
            return next;
        }

        public override String ToString()
        {
            return String.Format("({0}, {1})", x, y);
        }

        public static Point Parse(String point)
        {
            String[] parts = point.Split(',');
            return new Point(Int32.Parse(parts[0]), Int32.Parse(parts[1]));
        }
    }
}
