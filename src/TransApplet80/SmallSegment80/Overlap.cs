/*
 * Measures how much of one axis-aligned rectangle is covered by a second one, as a whole-number
 * percentage. Each box is stored as its two corners, and each setter raises its own flag. The
 * overlap is worked out separately on each axis, then multiplied. The overloads taking eight
 * values set both boxes before computing.
 */
using System;
using System.Linq;

namespace Peldador.TransApplet80.SmallSegment80
{
    internal class Overlap
    {
        private int x1;
        private int x2;
        private int y1;
        private int y2;
        private int a1;
        private int a2;
        private int b1;
        private int b2;
        private bool flag1 = false;
        private bool flag2 = false;

        public Overlap()
        {

        }

        /// <summary>
        /// Negative inputs are rejected, and a rejected call keeps the previous corners and flag.
        /// </summary>
        public bool setBox1(int xx, int yy, int ww, int hh)
        {
            if (xx < 0) { return false; }
            if (yy < 0) { return false; }
            if (ww < 0) { return false; }
            if (hh < 0) { return false; }
            x1 = xx;
            x2 = xx + ww;
            y1 = yy;
            y2 = yy + hh;
            flag1 = true;
            return flag1;
        }
        public bool setBox2(int xx, int yy, int ww, int hh)
        {
            if (xx < 0) { return false; }
            if (yy < 0) { return false; }
            if (ww < 0) { return false; }
            if (hh < 0) { return false; }
            a1 = xx;
            a2 = xx + ww;
            b1 = yy;
            b2 = yy + hh;
            flag2 = true;
            return flag2;
        }

        /// <summary>
        /// Returns the shared length on the x axis by taking whichever box starts later; for
        /// example, x 0..10 and a 5..20 give min(10,20)-5 = 5. Edges that only touch give 0.
        /// </summary>
        private int getLx()
        {
            int a = 0;
            if (x2 < a1) { a = 0; return a; }
            if (a2 < x1) { a = 0; return a; }
            if (a1 >= x1 && a1 <= x2) { a = Math.Min(x2, a2) - a1; return a; }
            if (x1 >= a1 && x1 <= a2) { a = Math.Min(a2, x2) - x1; return a; }
            return 0;
        }
        private int getLy()
        {
            int a = 0;
            if (y2 < b1) { a = 0; return a; }
            if (b2 < y1) { a = 0; return a; }
            if (b1 >= y1 && b1 <= y2) { a = Math.Min(y2, b2) - b1; return a; }
            if (y1 >= b1 && y1 <= b2) { a = Math.Min(b2, y2) - y1;  return a; }
            return 0;
        }
        /// <summary>
        /// No flags are checked here, so unset boxes count as corners at zero.
        /// </summary>
        public int getVolume()
        {
            return getLx() * getLy();
        }
        /// <summary>
        /// Result is relative to box1's area and truncated by integer division; for example, box1
        /// (0,0,10,10) and box2 (5,5,10,10) overlap 5*5 = 25 of 100, giving 25.
        /// </summary>
        public int getPercentage()
        {
            if (!flag1) { return 0; }
            if (!flag2) { return 0; }
            int vv1 = getVolume();
            if (vv1 == 0) { return 0; }
            int base1 = (x2 - x1) * (y2 - y1);
            if (base1 == 0) { return 0; }
            return 100 * vv1 / base1;
        }

        public int getPercentage(int xx1, int yy1, int ww1, int hh1, int aa1, int bb1, int cc1, int dd1)
        {
            bool flag = setBox1(xx1, yy1, ww1, hh1);
            if (!flag) { return 0; }
            flag = setBox2(aa1, bb1, cc1, dd1);
            if (!flag) { return 0; }
            return getPercentage();
        }
        /// <summary>
        /// int.Parse throws on text that is not an integer instead of returning 0.
        /// </summary>
        public int getPercentage(string xx1, string yy1, string ww1, string hh1, string aa1, string bb1, string cc1, string dd1)
        {
            return getPercentage(int.Parse(xx1), int.Parse(yy1), int.Parse(ww1), int.Parse(hh1), int.Parse(aa1), int.Parse(bb1), int.Parse(cc1), int.Parse(dd1));
        }
    }
}
