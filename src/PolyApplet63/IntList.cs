/*
 * Keeps a growable list of ints in segments of 15000 that are allocated only when first needed, so
 * growth never copies stored values. One cursor, currPos, serves both reading and writing:
 * InsertAfter advances it and writes at the new position, CurrentItem reads there, and Reset,
 * Advance, AdvanceN and backN move it without bounds checks.
 */
namespace Peldador.PolyApplet63
{
    /// <summary>
    /// Deques using native int data type, using segments
    /// </summary>
    class IntList
    {
        private const int Max_frame = 10000;
        private const int limit = 15000;
        private int[][] data;
        /// <summary>
        /// A global index p lives in segment p / limit at slot p % limit; both indices are -1 when
        /// the list is empty.
        /// </summary>
        private long currPos;
        private long lastPos;
        private int frame;
        private int offset;
        private int pages;

        public IntList()
        {
            data = new int[Max_frame][];
            while (data == null)
                data = new int[Max_frame][];
            lastPos = currPos = pages = -1;
        }

        public bool IsEmpty()
        {
            return lastPos == -1;
        }

        public bool IsFull()
        {
            // 150,000,000 equals Max_frame × limit, the total slot count.
            return lastPos == 150000000;
        }

        public void Clear()
        {
            data = new int[Max_frame][];
            while (data == null)
                data = new int[Max_frame][];
            lastPos = currPos = pages = -1;
        }

        public void Reset()
        {
            currPos = 0;
        }

        /// <summary>
        /// Example: after Reset on an empty list the test is 0 &gt; -1, so the list reads as ended.
        /// </summary>
        public bool EndOfList()
        {
            return currPos > lastPos;
        }

        public int frame_num()
        {
            return (int) (currPos / limit);
        }

        public int offset_num()
        {
            return (int) (currPos % limit);
        }

        public int page_num()
        {
            return pages;
        }

        public void Advance()
        {
            currPos++;
        } //advance to the right by one

        public void AdvanceN(int N)
        {
            currPos += N;
        }

        public void backN(int N)
        {
            currPos -= N;
        }

        public int CurrentItem()
        {
            int fr = (int) (currPos / limit);
            int off = (int) (currPos % limit);
            return data[fr][off];
        }

        public void InsertAfter(int someChar)
        {
            currPos++;
            lastPos++; // same as addLast()
            frame = frame_num();
            offset = offset_num();
            // Offset 0 means the cursor has entered a fresh segment, e.g. position 15000 gives
            // frame 1, offset 0, so that segment is allocated before the write.
            if (offset == 0)
            {
                data[frame] = new int[limit];
                while (data[frame] == null)
                    data[frame] = new int[limit];
                pages++;
            }
            data[frame][offset] = someChar;
        }

        public void finaliza()
        {
        }
    } //class
} //namespace
