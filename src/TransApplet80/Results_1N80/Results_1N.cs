using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Peldador.TransApplet80.Results_1N80
{
    /// <summary>
    /// Results_1N: the N result rows of a 1:N (or 1:1) match.
    ///
    /// The rows are kept as parallel string columns: ImageID, ImageName,
    /// ImagePath, Score, X, Y, W, H, R, S and Key0 .. Key9.  Row i is the
    /// i-th value of each column.  Not every filler writes every column, so
    /// a column shorter than the row count reads as "".
    ///
    /// Trans Applet 8.0 Engine
    /// </summary>
    public class Results_1N
    {
        /// <summary>
        /// S is column 9 and Key0..Key9 take 10..19, so 20 columns cover everything. A new column
        /// means raising nColumns.
        /// </summary>
        private const int cID = 0, cName = 1, cPath = 2, cScore = 3, cX = 4, cY = 5,
            cW = 6, cH = 7, cR = 8, cS = 9, cKey0 = 10, nColumns = 20;

        private List<string>[] columns = new List<string>[nColumns];
        private Helper80.MessageWindow msg;

        public Results_1N()
        {
            for (int c = 0; c < nColumns; c++)
                columns[c] = new List<string>();
        }

        public Results_1N(RichTextBox display)
            : this()
        {
            // Only this constructor sets msg. Without it, sort reports nothing.
            msg = new Helper80.MessageWindow(display);
        }

        private void add(int c, string s) { columns[c].Add(s); }

        private string get(int c, int i)
        {
            // A negative index or a short column reads as "" instead of throwing.
            if (i < 0 || i >= columns[c].Count) return "";
            return columns[c][i];
        }

        public void addImageID(string s) { add(cID, s); }
        public void addImageName(string s) { add(cName, s); }
        public void addImagePath(string s) { add(cPath, s); }
        public void addScore(string s) { add(cScore, s); }
        public void addX(string s) { add(cX, s); }
        public void addY(string s) { add(cY, s); }
        public void addW(string s) { add(cW, s); }
        public void addH(string s) { add(cH, s); }
        public void addR(string s) { add(cR, s); }
        public void addS(string s) { add(cS, s); }
        public void addKey0(string s) { add(cKey0, s); }
        public void addKey1(string s) { add(cKey0 + 1, s); }
        public void addKey2(string s) { add(cKey0 + 2, s); }
        public void addKey3(string s) { add(cKey0 + 3, s); }
        public void addKey4(string s) { add(cKey0 + 4, s); }
        public void addKey5(string s) { add(cKey0 + 5, s); }
        public void addKey6(string s) { add(cKey0 + 6, s); }
        public void addKey7(string s) { add(cKey0 + 7, s); }
        public void addKey8(string s) { add(cKey0 + 8, s); }
        public void addKey9(string s) { add(cKey0 + 9, s); }

        public string getImageID(int i) { return get(cID, i); }
        public string getImageName(int i) { return get(cName, i); }
        public string getImagePath(int i) { return get(cPath, i); }
        public string getScore(int i) { return get(cScore, i); }
        public string getX(int i) { return get(cX, i); }
        public string getY(int i) { return get(cY, i); }
        public string getW(int i) { return get(cW, i); }
        public string getH(int i) { return get(cH, i); }
        public string getR(int i) { return get(cR, i); }
        public string getKey0(int i) { return get(cKey0, i); }
        public string getKey1(int i) { return get(cKey0 + 1, i); }
        public string getKey2(int i) { return get(cKey0 + 2, i); }
        public string getKey3(int i) { return get(cKey0 + 3, i); }
        public string getKey4(int i) { return get(cKey0 + 4, i); }
        public string getKey5(int i) { return get(cKey0 + 5, i); }
        public string getKey6(int i) { return get(cKey0 + 6, i); }
        public string getKey7(int i) { return get(cKey0 + 7, i); }
        public string getKey8(int i) { return get(cKey0 + 8, i); }
        public string getKey9(int i) { return get(cKey0 + 9, i); }

        /// <summary>number of rows: the length of the longest column</summary>
        public int getNumberOfMatches()
        {
            // Rows are as many as the longest column, so a row missing from a shorter column reads
            // "" there.
            int n = 0;
            for (int c = 0; c < nColumns; c++)
                n = Math.Max(n, columns[c].Count);
            return n;
        }

        public int getN() { return getNumberOfMatches(); }

        /// <summary>true when there is at least one match</summary>
        public bool getStatus() { return getNumberOfMatches() > 0; }

        public void clear()
        {
            // Only the rows are emptied; the message window stays.
            for (int c = 0; c < nColumns; c++)
                columns[c].Clear();
        }

        /// <summary>
        /// sort: a new Results_1N, rows ordered by numeric score, highest first;
        /// every column of a row goes with it.  A score that is not a number
        /// sorts last.
        /// </summary>
        public Results_1N sort()
        {
            int n = getNumberOfMatches();
            long[] score = new long[n];
            for (int i = 0; i < n; i++)
            {
                // Surrounding spaces are allowed. An empty or non-numeric score becomes
                // long.MinValue, so it sorts after every number.
                if (!long.TryParse(getScore(i).Trim(), out score[i]))
                {
                    score[i] = long.MinValue;
                    if (msg != null) msg.appendText("Results_1N: score of row " + i + " is not a number: " + getScore(i) + "\n");
                }
            }
            Results_1N r = new Results_1N();
            // The sorted copy shares the message window, so it reports too.
            r.msg = msg;
            // OrderByDescending is stable, so rows with equal scores keep their original order.
            foreach (int i in Enumerable.Range(0, n).OrderByDescending(i => score[i]))
                for (int c = 0; c < nColumns; c++)
                    r.add(c, get(c, i));
            return r;
        }

        /// <summary>sortWithKeys: the same as sort, R and the keys carried.</summary>
        public Results_1N sortWithKeys()
        {
            // sort already carries all 20 columns, R and the keys among them.
            return sort();
        }

        /// <summary>text dump, one row a line</summary>
        public string toString()
        {
            StringBuilder sb = new StringBuilder();
            int n = getNumberOfMatches();
            for (int i = 0; i < n; i++)
            {
                sb.Append(i);
                for (int c = 0; c < nColumns; c++)
                    sb.Append("\t" + get(c, i));
                sb.Append("\n");
            }
            return sb.ToString();
        }
    }
}
