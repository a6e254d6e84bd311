namespace Peldador.TransApplet80.NeuralNetInterface80
{
    /// <summary>
    /// This is a segmented file data structure used in Peldador neural network to
    /// store the temporary data. In Peldador neural net, segmented files are used
    /// to allow the unlimited amount of data, instead of limited 2GB data in one file.
    /// </summary>
    internal class IntList
    {
        /// <summary>
        /// The stream element size.
        /// </summary>
        private const int Max_frame = 10000;

        /// <summary>
        /// The maximum offset
        /// </summary>
        private const int limit = 15000;

        /// <summary>
        /// The two-dimension data.
        /// </summary>
        int[][] data;

        /// <summary>
        /// The current position.
        /// </summary>
        long currPos;

        /// <summary>
        /// The last position.
        /// </summary>
        long lastPos;

        /// <summary>
        /// The frame size.
        /// </summary>
        int frame;

        /// <summary>
        /// The offset.
        /// </summary>
        int offset;

        /// <summary>
        /// The page number.
        /// </summary>
        int pages;

        /// <summary>
        /// The constructor of the segmented file.
        /// </summary>
        public IntList()
        {
            // Only the outer table is made here; each frame of limit ints is allocated by
            // InsertAfter when a write first reaches it.
            data = new int[Max_frame][];              // max_frame
            while (data == null)
            {
                data = new int[Max_frame][];
            }
            // -1 in all three marks an empty list; the first InsertAfter moves currPos, lastPos
            // and pages to 0.
            lastPos =currPos = pages = -1;    
        }

        /// <summary>
        /// The segmented file is empty or not.
        /// </summary>
        /// <returns>True if empty</returns>
        public bool IsEmpty()
        {
            return lastPos == -1;
        }

        /// <summary>
        /// Check the segmented file is full or not.
        /// </summary>
        /// <returns>True if full</returns>
        public bool IsFull()
        {
            // Full at 10000 * 15000 = 150,000,000, the cell count of Max_frame frames of limit
            // entries each.
            return lastPos == 10000 * limit;
        }

        /// <summary>
        /// Clear up all the data in the segmented file.
        /// </summary>
        public void Clear()
        {
            data = new int[Max_frame][];             // max_frame
            while (data == null)
            {
                data = new int[Max_frame][];
            }
            lastPos = currPos = pages = -1;
        }

        /// <summary>
        /// Reset the segmented file pointer to the beginning.
        /// </summary>
        public void Reset()
        {
            // Moves to the first item, not to -1. On an empty list data[0] is still null, so
            // CurrentItem then throws.
            currPos = 0;
        }

        /// <summary>
        /// Check whether the file has been read to the end or not.
        /// </summary>
        /// <returns>The end of file or not.</returns>
        public bool EndOfList()
        {
            return currPos > lastPos;
        }

        /// <summary>
        /// The number of current frame.
        /// </summary>
        /// <returns>Frame number.</returns>
        public int frame_num()
        {
            // Position 31000 gives frame 2 and offset 1000, because 31000 = 2 * 15000 + 1000.
            return (int)(currPos / limit);              // limit, current position
        }

        /// <summary>
        /// The number of current offset segment content.
        /// </summary>
        /// <returns>Segment number.</returns>
        public int offset_num()
        {
            return (int)(currPos % limit);             // limit, current position
        }

        /// <summary>
        /// The number of pages.
        /// </summary>
        /// <returns>The page number.</returns>
        public int page_num()
        {
            return pages;
        }

        /// <summary>
        /// Advance the file pointer to the next position.
        /// </summary>
        public void Advance()
        {
            currPos++;
        }

        /// <summary>
        /// Advance the file pointer to N positions away from the current position.
        /// </summary>
        /// <param name="N">The N position away.</param>
        public void AdvanceN(int N)
        {
            currPos += N;
        }

        /// <summary>
        /// AdvanceN and backN keep no bounds; currPos must lie in 0..lastPos before CurrentItem is
        /// called.
        /// </summary>
        public void backN(int N)
        {
            currPos -= N;
        }

        /// <summary>
        /// The item at the current position.
        /// </summary>
        /// <returns></returns>
        public int CurrentItem()
        {
            // These locals shadow the frame and offset fields, so reading leaves the values
            // InsertAfter stored untouched.
            int frame = (int)(currPos / limit);
            int offset = (int)(currPos % limit);
            return data[frame][offset];
        }

        /// <summary>
        /// Insert the item after the current position.
        /// </summary>
        /// <param name="someChar"></param>
        public void InsertAfter(int someChar)
        {
            // Both counters step together and the write goes to currPos, so the call appends only
            // while currPos equals lastPos.
            currPos++;
            lastPos++;
            frame = frame_num();
            offset = offset_num();
            // A frame is allocated only when a write lands on offset 0, which in-order appends
            // always reach first; pages then counts frames from 0.
            if (offset == 0)
            {
                data[frame] = new int[limit];                // limit
                while (data[frame] == null)
                {
                    data[frame] = new int[limit];            // limit
                }
                pages++;
            }
            data[frame][offset] = someChar;
        }

        /// <summary>
        /// Finalize the segmented file.
        /// </summary>
        public void finaliza()
        {
        }
    }
}
