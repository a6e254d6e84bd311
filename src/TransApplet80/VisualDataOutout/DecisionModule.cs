/*
 * Copies the part of a weight array that covers one cluster range of a BasicRecords pair, then
 * finds its peak: the single heaviest element, the heaviest adjacent pair, or the heaviest run of
 * three. buildSubArray_1st or buildSubArray_last must run first, because each getLocation and
 * getScore call reads the sub-array stored by the latest build and returns -1 while it is null.
 * Locations are absolute positions, meaning range start plus the offset inside the slice. Scores
 * are the peak weight, or the pair or triple sum divided with integer division.
 */
using System.Xml.Serialization;

namespace Peldador.TransApplet80.VisualDataOutout
{
    class DecisionModule
    {
        internal VisualData_Locating_1st_Last owner = null;
        /// <summary>
        /// Each field is replaced on every build, so it reflects only the most recently passed
        /// record.
        /// </summary>
        internal int[] subArrayWeight_1st = null;
        internal int[] subArrayWeight_last = null;
        /// <summary>
        /// Copies arrayWeight starting at i_1st_start - min, taking i_1st_End - i_1st_start + 1
        /// elements. Example: start 12, End 14 and min 10 copy arrayWeight[2..4]. The range must
        /// lie inside the array's coverage, or indexing throws IndexOutOfRangeException.
        /// </summary>
        internal bool buildSubArray_1st(BasicRecords bRecord, int min, int[] arrayWeight)
        {
            subArrayWeight_1st = null;
            int length = bRecord.i_1st_End - bRecord.i_1st_start + 1;
            subArrayWeight_1st = new int[length];
            for (int i = 0; i < subArrayWeight_1st.Length; i++)
            {
                subArrayWeight_1st[i] = arrayWeight[i + (bRecord.i_1st_start - min)];
            }
            return true;
        }
        /// <summary>
        /// Same slicing as buildSubArray_1st, but from the last-key range; min must be the offset
        /// of the last-key weight array.
        /// </summary>
        internal bool buildSubArray_last(BasicRecords bRecord, int min, int[] arrayWeight)
        {
            subArrayWeight_last = null;
            int length = bRecord.i_last_End - bRecord.i_last_start + 1;
            subArrayWeight_last = new int[length];
            for (int i = 0; i < subArrayWeight_last.Length; i++)
            {
                subArrayWeight_last[i] = arrayWeight[i + (bRecord.i_last_start - min)];
            }
            return true;
        }
        /// <summary>
        /// Returns the absolute position of the heaviest element. On ties the earliest position
        /// wins.
        /// </summary>
        internal int getLocation_1st_singleMax(BasicRecords bRecord)
        {
            if (subArrayWeight_1st == null) return -1;
            if (subArrayWeight_1st.Length == 1) return bRecord.i_1st_start;
            return bRecord.i_1st_start + maxIndex(subArrayWeight_1st);
        }
        internal int getLocation_last_singleMax(BasicRecords bRecord)
        {
            if (subArrayWeight_last == null) return -1;
            if (subArrayWeight_last.Length == 1) return bRecord.i_last_start;
            return bRecord.i_last_start + maxIndex(subArrayWeight_last);
        }
        /// <summary>
        /// Returns the position of the left element of the heaviest adjacent pair. A slice of one
        /// or two elements yields the range start.
        /// </summary>
        internal int getLocation_1st_DoubleMax(BasicRecords bRecord)
        {
            if (subArrayWeight_1st == null) return -1;
            if (subArrayWeight_1st.Length == 1) return bRecord.i_1st_start;
            if (subArrayWeight_1st.Length == 2) return bRecord.i_1st_start;
            return bRecord.i_1st_start + maxIndex2(subArrayWeight_1st);
        }
        internal int getLocation_last_DoubleMax(BasicRecords bRecord)
        {
            if (subArrayWeight_last == null) return -1;
            if (subArrayWeight_last.Length == 1) return bRecord.i_last_start;
            if (subArrayWeight_last.Length == 2) return bRecord.i_last_start;
            return bRecord.i_last_start + maxIndex2(subArrayWeight_last);
        }
        /// <summary>
        /// Returns the centre of the heaviest run of three. Slices of two or three elements return
        /// start + 1, and a single element returns start.
        /// </summary>
        internal int getLocation_1st_TripMax(BasicRecords bRecord)
        {
            if (subArrayWeight_1st == null) return -1;
            if (subArrayWeight_1st.Length == 1) return bRecord.i_1st_start;
            if (subArrayWeight_1st.Length == 2) return bRecord.i_1st_start + 1;
            if (subArrayWeight_1st.Length == 3) return bRecord.i_1st_start + 1;
            return bRecord.i_1st_start + maxIndex3(subArrayWeight_1st);
        }
        internal int getLocation_last_TripMax(BasicRecords bRecord)
        {
            if (subArrayWeight_last == null) return -1;
            if (subArrayWeight_last.Length == 1) return bRecord.i_last_start;
            if (subArrayWeight_last.Length == 2) return bRecord.i_last_start + 1;
            if (subArrayWeight_last.Length == 3) return bRecord.i_last_start + 1;
            return bRecord.i_last_start + maxIndex3(subArrayWeight_last);
        }
        internal int getScore_1st_singleMax(BasicRecords bRecord)
        {
            if (subArrayWeight_1st == null) return -1;
            if (subArrayWeight_1st.Length == 1) return subArrayWeight_1st[0];
            return maxScore(subArrayWeight_1st);
        }
        /// <summary>
        /// For a two-element slice this returns the first element as it is, not an average of both.
        /// </summary>
        internal int getScore_1st_DoubleMax(BasicRecords bRecord)
        {
            if (subArrayWeight_1st == null) return -1;
            if (subArrayWeight_1st.Length == 1) return subArrayWeight_1st[0];
            if (subArrayWeight_1st.Length == 2) return subArrayWeight_1st[0];
            return maxScore2(subArrayWeight_1st);
        }
        internal int getScore_1st_TripMax(BasicRecords bRecord)
        {
            if (subArrayWeight_1st == null) return -1;
            if (subArrayWeight_1st.Length == 1) return subArrayWeight_1st[0];
            if (subArrayWeight_1st.Length == 2) return subArrayWeight_1st[1];
            if (subArrayWeight_1st.Length == 3) return subArrayWeight_1st[1];
            return maxScore3(subArrayWeight_1st);
        }
        /// <summary>
        /// Scans with a strict &lt;, so the first maximum is kept. Example: [3,7,7,2] gives 1.
        /// </summary>
        private int maxIndex(int[] values)
        {
            int sum = values[0];
            int index = 0;
            for (int i = 0; i < values.Length; i++)
            {
                if (sum < values[i])
                {
                    sum = values[i];
                    index = i;
                }
            }
            return index;
        }
        /// <summary>
        /// Same scan as maxIndex, but returns the maximum value itself instead of its index.
        /// </summary>
        private int maxScore(int[] values)
        {
            int sum = values[0];
            int index = 0;
            for (int i = 0; i < values.Length; i++)
            {
                if (sum < values[i])
                {
                    sum = values[i];
                    index = i;
                }
            }
            return sum;
        }
        /// <summary>
        /// Needs at least two elements. Returns i for the pair values[i]+values[i+1] with the
        /// largest sum. Example: [1,5,4,6] has pair sums 6, 9, 10, so the result is 2.
        /// </summary>
        private int maxIndex2(int[] values)
        {
            int sum = values[0] + values[1];
            int index = 0;
            for (int i = 0; i < values.Length - 1; i++)
            {
                if (sum < values[i] + values[i + 1])
                {
                    sum = values[i] + values[i + 1];
                    index = i;
                }
            }
            return index;
        }
        /// <summary>
        /// Returns the best pair sum halved with truncation. Example: a sum of 10 gives 5, and a
        /// sum of 9 gives 4.
        /// </summary>
        private int maxScore2(int[] values)
        {
            int sum = values[0] + values[1];
            int index = 0;
            for (int i = 0; i < values.Length - 1; i++)
            {
                if (sum < values[i] + values[i + 1])
                {
                    sum = values[i] + values[i + 1];
                    index = i;
                }
            }
            return sum / 2;
        }
        /// <summary>
        /// Needs at least three elements. i is the centre of the window i-1..i+1, starting at
        /// centre 1. Example: [1,5,4,6,0] has windows summing 10, 15, 10, so the result is 2.
        /// </summary>
        private int maxIndex3(int[] values)
        {
            int sum = values[0] + values[1] + values[2];
            int index = 1;
            for (int i = 1; i < values.Length - 1; i++)
            {
                if (sum < values[i - 1] + values[i] + values[i + 1])
                {
                    sum = values[i - 1] + values[i] + values[i + 1];
                    index = i;
                }
            }
            return index;
        }
        /// <summary>
        /// Returns the best three-element sum divided by 3 with truncation. Example: 15 gives 5,
        /// and 16 also gives 5.
        /// </summary>
        private int maxScore3(int[] values)
        {
            int sum = values[0] + values[1] + values[2];
            int index = 1;
            for (int i = 1; i < values.Length - 1; i++)
            {
                if (sum < values[i - 1] + values[i] + values[i + 1])
                {
                    sum = values[i - 1] + values[i] + values[i + 1];
                    index = i;
                }
            }
            return sum / 3;
        }
        public DecisionModule()
        {
        }
    }
}
